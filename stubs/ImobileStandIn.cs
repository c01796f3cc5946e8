// Device stand-in for tests and tries: a plain stand-in of the fiscal device, not its firmware. It
// answers the commands of ../shared/device-protocol.md over a serial port, keeps what it is sent and
// starts from the data file given on its command line (stubs/device-data.txt).
// Usage: mono ImobileStandIn.exe DATA_FILE PORT
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace ImobileStandIn
{
    class Program
    {
        const char STX = '\u0002', ETX = '\u0003', ACK = '\u0006', NACK = '\u0015', ENQ = '\u0005', EOT = '\u0004';

        static SerialPort port;
        static Dictionary<string, string> dato = new Dictionary<string, string>();
        static Random random = new Random();
        static DateTime inicio = DateTime.Now;
        static int atendidos, nacks;

        // Estado: lo que el host envió.
        static string modo = "F";
        static string[] config;
        static string[] gprs = { "", "", "" };
        static string[] asociacion;
        static Dictionary<string, Action> pendiente = new Dictionary<string, Action>();
        static List<string[]> redes = new List<string[]>();
        static string[][] perfiles = new string[2][];
        static int ultimoPerfil = -1;
        static string[] ip = { "1", "", "", "", "" };
        static string usuarioWeb, claveWeb;
        static string[] puertos = { "", "", "", "" };
        static string[] proxy = { "0", "", "", "", "" };
        static string[] upload = { "", "" };
        static string[] flags = { "0", "0", "0", "0", "0", "0", "0", "0" };
        static string actualizacion = "N";
        static List<string[]> errores = new List<string[]>();
        // Reportes Z: número, fecha DDMMYY y líneas del texto.
        static List<Tuple<string, string, List<string>>> zetas = new List<Tuple<string, string, List<string>>>();
        // Lo que falta por enviar de una respuesta en partes (ENQ, una parte por ACK, EOT).
        static Queue<string> porEnviar;

        static void Main(string[] args)
        {
            foreach (string linea in File.ReadAllLines(args[0]))
            {
                if (linea.Length == 0 || linea[0] == '#') continue;
                string[] kv = linea.Split(new[] { ' ' }, 2);
                int n = kv[1].LastIndexOf(' ');
                if (kv[0] == "red") redes.Add(new[] { kv[1].Substring(0, n), kv[1].Substring(n + 1) });
                else if (kv[0] == "error") errores.Add(kv[1].Split(' '));
                else if (kv[0] == "z")
                {
                    string[] z = kv[1].Split(new[] { ' ' }, 3);
                    if (zetas.Count == 0 || zetas[zetas.Count - 1].Item1 != z[0]) zetas.Add(Tuple.Create(z[0], z[1], new List<string>()));
                    zetas[zetas.Count - 1].Item3.Add(z[2]);
                }
                else dato[kv[0]] = kv[1];
            }
            config = new[] { "", dato["mac"], "", "", "", "", "", "", dato["firmware"] };
            usuarioWeb = dato["usuario_web"];
            claveWeb = dato["clave_web"];

            port = new SerialPort(args[1], 9600, Parity.None, 8, StopBits.One);
            port.Encoding = Encoding.UTF8;
            port.Open();
            Console.WriteLine("ImobileStandIn: listo en " + args[1]);

            MemoryStream trama = null;
            while (true)
            {
                int b = port.ReadByte();
                if (b == STX) trama = new MemoryStream();
                else if (b == ETX && trama != null)
                {
                    string texto = Encoding.UTF8.GetString(trama.ToArray());
                    trama = null;
                    int i = texto.IndexOf('|');
                    string codigo = i < 0 ? texto : texto.Substring(0, i);
                    string[] campos = i < 0 ? new string[0] : texto.Substring(i + 1).Split('|', '\n');
                    string respuesta = Atender(codigo, campos);
                    if (respuesta == null) { respuesta = NACK.ToString(); nacks++; }
                    // Lwm y Lwi se contestan dos veces; el host lee una o las dos.
                    Responder(codigo == "Lwm" || codigo == "Lwi" ? respuesta + ETX + STX + respuesta : respuesta);
                    atendidos++;
                }
                else if (trama != null) trama.WriteByte((byte)b);
                else if (b == ACK && porEnviar != null)
                {
                    if (porEnviar.Count > 0) Responder(porEnviar.Dequeue());
                    else { Responder(EOT.ToString()); porEnviar = null; }
                }
                else if (b == EOT) porEnviar = null;
            }
        }

        static void Responder(string s)
        {
            port.Write(STX + s + ETX);
        }

        /// <summary>The reply to one command; null answers NACK.</summary>
        static string Atender(string codigo, string[] f)
        {
            DateTime ahora = DateTime.Now;
            switch (codigo)
            {
                case "SV": return "SV\n" + dato["modelo"] + "\n" + dato["pais"] + "\n" + dato["firmware"];
                case "LC": return string.Join("\n", config);
                case "LS":
                    var ultimaZ = zetas.LastOrDefault();
                    return string.Join("\n", modo, ahora.ToString("ddMMyy"), ahora.ToString("HHmmss"),
                        ultimaZ == null ? "" : ultimaZ.Item1, ultimaZ == null ? "" : (ahora - Fecha(ultimaZ.Item2).Value).Days.ToString(),
                        "", "", actualizacion, modo == "C" ? "ASOCIADO" : "NO ASOCIADO");
                case "LF": return ahora.ToString("ddMMyy") + "\n" + ahora.ToString("HHmmss");
                // Sin clave, el dispositivo responde solo APN y usuario.
                case "LG": return string.Join("\n", gprs[2].Length == 0 ? gprs.Take(2) : gprs);
                case "S": return Pendiente("s", () => { config[0] = f[0]; modo = "R"; });
                case "A":
                    if (f.Length != 11) return null;
                    return Pendiente("a", () =>
                    {
                        asociacion = f;
                        config[0] = f[0]; config[2] = f[1]; config[3] = f[2];
                        Array.Copy(f, 3, config, 4, 4);
                        Array.Copy(f, 7, gprs, 0, 3);
                        modo = "C";
                    }) + "\n" + Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Concat(f))));
                case "B":
                    if (asociacion == null || f.Length != 3 || f[0] != asociacion[0] || f[1] != asociacion[1] || f[2] != asociacion[2]) return null;
                    return Pendiente("b", () => { asociacion = null; modo = "R"; });
                case "LwB":
                    return EnPartes(redes.Select(r => r[0] + "|" + r[1]));
                case "CW":
                    if (f.Length != 4 || (f[0] != "0" && f[0] != "1")) return null;
                    ultimoPerfil = int.Parse(f[0]);
                    perfiles[ultimoPerfil] = new[] { f[1], f[2], f[3] };
                    return ACK.ToString();
                case "Lw":
                    return ultimoPerfil < 0 ? null : string.Join("\n", perfiles[ultimoPerfil]);
                case "Lwp":
                    return EnPartes(Enumerable.Range(0, 2).Where(p => perfiles[p] != null).Select(p => string.Join("|",
                        perfiles[p][0], perfiles[p][2], p, redes.Where(r => r[0] == perfiles[p][0]).Select(r => r[1]).FirstOrDefault() ?? "0")));
                case "Cwd1":
                    ip[0] = "1";
                    return ACK.ToString();
                case "Cwd":
                    if (f.Length != 5 || !f.Skip(1).All(EsIPv4)) return null;
                    ip = f;
                    return ACK.ToString();
                case "Lwi": return string.Join("|", ip);
                case "Lwm": return dato["mac"];
                case "Cwo": return f[0] == "0" || f[0] == "1" ? ACK.ToString() : null;
                case "Cwa":
                    if (f.Length != 2) return null;
                    usuarioWeb = f[0];
                    claveWeb = f[1];
                    return ACK.ToString();
                case "Lwa": return usuarioWeb + "\n" + claveWeb;
                case "CwR":
                    usuarioWeb = dato["usuario_web"];
                    claveWeb = dato["clave_web"];
                    return ACK.ToString();
                case "CP":
                case "Cp":
                    if (f.Length != 2 || !f.All(c => c.Length > 0 && c.All(char.IsDigit))) return null;
                    Array.Copy(f, 0, puertos, codigo == "CP" ? 0 : 2, 2);
                    return ACK.ToString();
                case "LP": return string.Join("\n", puertos);
                case "Cg":
                    if (f.Length != 3) return null;
                    gprs = f;
                    return ACK.ToString();
                case "CX":
                    if (f.Length != 5) return null;
                    proxy = f;
                    return ACK.ToString();
                case "CxH":
                case "CxD":
                    if (f.Length != 4) return null;
                    proxy = new[] { codigo == "CxH" ? "1" : "0" }.Concat(f).ToArray();
                    return ACK.ToString();
                case "Lx": return string.Join("\n", proxy);
                case "Cwd0":
                    if (f.Length != 3 || !f.All(EsIPv4)) return null;
                    ip = new[] { "0", f[0], f[1], f[2], ip[4] };
                    return ACK.ToString();
                case "CO":
                    if (f.Length != 2 || f[0].Length != 1 || f[0][0] < '0' || f[0][0] > '7' || f[1].Length != 1) return null;
                    flags[f[0][0] - '0'] = f[1];
                    return ACK.ToString();
                case "LO": return string.Join("\n", flags.Select((v, i) => "FLG" + i + v));
                case "Cu":
                    if (f.Length != 2) return null;
                    upload = f;
                    return ACK.ToString();
                case "Lu": return string.Join("\n", upload);
                case "US":
                case "UF":
                    config[codigo == "US" ? 4 : 6] = f[0];
                    return ACK.ToString();
                case "F":
                    actualizacion = "S";
                    return ACK.ToString();
                case "LE":
                case "Le":
                    DateTime? desde = codigo == "LE" ? DateTime.MinValue : Fecha(f[0]);
                    if (desde == null) return null;
                    var lista = errores.Where(e => Fecha(e[0]) >= desde).Select(e => e[1]).ToList();
                    return string.Join("\n", new[] { lista.Count.ToString("D2") }.Concat(lista));
                case "LZ":
                case "LRZ":
                    var zeta = codigo == "LZ" ? zetas.LastOrDefault() : zetas.FirstOrDefault(z => z.Item1 == f[0]);
                    if (zeta == null) return null;
                    return zeta.Item1 + "\n" + zeta.Item2.Substring(0, 4) + "\n" + string.Join(" ", zeta.Item3);
                case "LRz":
                    var delDia = zetas.FirstOrDefault(z => z.Item2 == f[0]);
                    return delDia == null ? null : EnPartes(delDia.Item3);
                case "Si":
                    return string.Join("\n", "OK", atendidos, (int)(ahora - inicio).TotalSeconds, nacks,
                        perfiles.Count(p => p != null), redes.Count);
                case "s":
                case "a":
                case "b":
                    Action confirmar;
                    if (!pendiente.TryGetValue(codigo, out confirmar)) return null;
                    pendiente.Remove(codigo);
                    confirmar();
                    return ACK.ToString();
            }
            return null;
        }

        /// <summary>Answers ENQ; each host ACK then gets one of partes, and EOT after the last.</summary>
        static string EnPartes(IEnumerable<string> partes)
        {
            porEnviar = new Queue<string>(partes);
            return ENQ.ToString();
        }

        /// <summary>A DDMMYY date; null when s isn't one.</summary>
        static DateTime? Fecha(string s)
        {
            DateTime d;
            return DateTime.TryParseExact(s, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : (DateTime?)null;
        }

        static bool EsIPv4(string s)
        {
            IPAddress a;
            return s.Split('.').Length == 4 && IPAddress.TryParse(s, out a);
        }

        /// <summary>Keeps what the confirmation paso will do; answers the 9-digit code.</summary>
        static string Pendiente(string paso, Action confirmar)
        {
            pendiente[paso] = confirmar;
            return random.Next(0, 1000000000).ToString("D9");
        }
    }
}
