using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace ImobileClasses
{
    /// <summary>
    /// One instance holds at most one pending confirmation code. A request and its confirm call
    /// must therefore run on the same instance, with no other two-step request in between, because
    /// that request would overwrite the stored code.
    /// </summary>
    public class tImobileCmd : tCmdManager
    {
        public const String RSAKEY_DIR = "\\RSA\\";
        
        /// <summary>
        /// Per-operation salts are mixed in last when each confirmation code is built. As a result,
        /// the same challenge and serials give different codes for serialization, association,
        /// unlock and temporary deregistration.
        /// </summary>
        private const String SRLZ_CODE = "<SERIALIZATION_SALT>";
        private const String CONF_CODE = "<CONFIGURATION_SALT>";
        private const String DESBLOQ_CODE = "<UNLOCK_SALT>";
        private const String BAJA_CODE = "<TEMPORARY_DEREGISTRATION_SALT>";

        /// <summary>
        /// Holds the code computed by the last successful serializar, asociacion or baja_temporal,
        /// and is read by the matching confirm call. It is set back to empty when those requests
        /// fail their reply checks, but not when Send itself fails.
        /// </summary>
        private String sConfirmCode = "";
        private String sKey = "";

        /// <summary>
        /// Records which two-step exchange is pending. The request methods set Serializing, EN_ASOC
        /// or EN_BAJA_TEMP on success and IDLE on failure; the confirm methods set IDLE as soon as
        /// the device answers.
        /// </summary>
        private enum ESTADO_CMD {IDLE,Serializing,EN_CARGA_CERT1,EN_CARGA_FP1,EN_CARGA_CERT2,
                                    EN_CARGA_FP2,EN_CARGA_CERT3,EN_CARGA_FP3,
                                    EN_CARGA_CERT4,EN_CARGA_FP4,EN_CARGA_CERT5,EN_CARGA_FP5,
		                            EN_CARGA_CERT6,EN_CARGA_FP6,EN_ASOC,EN_DESBLOQ,EN_BAJA_TEMP};
        
        private ESTADO_CMD EdoCmd = ESTADO_CMD.IDLE;

        public enum PARIDAD { NONE, EVEN, Odd};

        /// <summary>
        /// The port and rate are passed straight to the base class, and the instance starts with no
        /// exchange pending.
        /// </summary>
        public tImobileCmd(String sPuerto,int Bauds):base(sPuerto,Bauds)
        {
            EdoCmd = ESTADO_CMD.IDLE;
        }
        #region Comandos de Fabrica
        /// <summary>
        /// Sends the serial number and expects a 9-character challenge in the first reply field.
        /// The confirmation code derived from that challenge and the serial is stored for
        /// confirmar_serializacion. The serial is passed by ref but is not changed here.
        /// </summary>
        public bool serializar(ref String sSerialImobile)
        {
            bool bEnd = false;
            String sResp;

            bEnd = Send(CMD_IM_SERIALIZAR, new String[] { sSerialImobile });
            if (bEnd)
            {
                if (Respuesta[0].Length == 9)
                {
                    sResp = Respuesta[0];
                    sConfirmCode = calc_confirm_code_srlz(sResp, sSerialImobile);
                    EdoCmd = ESTADO_CMD.Serializing;
                }
                else
                {
                    bEnd = false;
                    sConfirmCode = "";
                }
            }

            // This covers both a failed Send and a challenge of the wrong length; either leaves no
            // exchange pending.
            if (!bEnd)
            {
                EdoCmd = ESTADO_CMD.IDLE;
            }
            return bEnd;
        }

        /// <summary>
        /// Second step after serializar: sends the stored code. The state returns to IDLE before
        /// the NACK check, so a rejected code throws but still ends the exchange. A failed Send
        /// returns false and leaves the state unchanged.
        /// </summary>
        public bool confirmar_serializacion()
        {
            bool bEnd = false;

            bEnd = Send(CMD_IM_CONFIRM_SRLZ, new String[] { sConfirmCode });
            if (bEnd)
            {
                EdoCmd = ESTADO_CMD.IDLE;
                if (Respuesta[0].Contains(NACK_STR))
                {
                    bEnd = false;
                    throw new Exception("Error en código de Confirmacion");
                }
            }

            return bEnd;     
        }
        #endregion
        #region Comandos de Configuracion
        /// <summary>
        /// Sends all eleven association fields with command "A". The reply must hold a 9-character
        /// challenge plus a Base64 digest. The method recomputes SHA-1 over the fields it sent and
        /// keeps the confirmation code for confirmar_asociacion only when the two digests agree.
        /// </summary>
        public bool asociacion(ref tImobileInfo tInfo)
        {
            bool bEnd = false;
            String[] args = new String[11];
            String sResp = "";
            String sEncode = "";
            int NumArgs = 5;

            args[0] = tInfo.SerialImobile;
            args[1] = tInfo.SerialImpresora;
            args[2] = tInfo.ID_Fiscal;
            args[3] = tInfo.HostItax;
            args[4] = tInfo.ServicioItax;
            args[5] = tInfo.ServidorFw;
            args[6] = tInfo.ServicioFwUp;
            args[7] = tInfo.APN;
            args[8] = tInfo.UsuarioAPN;
            args[9] = tInfo.Password;
            // A "-1" security type is sent and hashed as an empty field, and the empty value is
            // also written back to the caller's object.
            if (tInfo.TipoSeguridad == "-1") tInfo.TipoSeguridad = "";
            args[10] = tInfo.TipoSeguridad;


            // Only the first five fields are required, plus ServidorFw when ModeloHwImobile is 1;
            // the later fields may be empty.
            if (tInfo.ModeloHwImobile == 1) NumArgs = 6;

            // An empty required field throws before anything is sent, so neither sConfirmCode nor
            // the state changes.
            for (int x = 0; x < NumArgs; x++) { if (args[x].Length == 0) throw new Exception("Error en Envio de Comando"); }

            bEnd = Send("A", args);

            if (bEnd)
            {
                // 28 Base64 characters is the encoded length of a 20-byte SHA-1 digest with one
                // '=' of padding, so a shorter second field cannot hold the digest.
                if ((Respuesta[0].Length ==9) && (Respuesta[1].Length >= 28))
                {
                    sResp = Respuesta[0];
                    // The association code mixes the challenge with the printer serial, the fiscal
                    // ID and the device serial, in that order.
                    sConfirmCode = calc_confirm_code_asoc(sResp, tInfo.SerialImobile, tInfo.SerialImpresora, tInfo.ID_Fiscal);
                    EdoCmd = ESTADO_CMD.EN_ASOC;

                    // DataVer holds the digest sent back by the device. A second field that is not
                    // valid Base64 makes Convert.FromBase64String throw.
                    byte[] DataVer = System.Convert.FromBase64String(Respuesta[1]);
                    SHA1 sha = new SHA1CryptoServiceProvider();

                    // The digest input is the eleven fields joined with no separator and UTF-8
                    // encoded. For example, fields "A", "B" and nine empty strings hash the text
                    // "AB".
                    foreach (String p in args) sEncode += p;
                    byte[] Digest = sha.ComputeHash(UTF8Encoding.UTF8.GetBytes(sEncode));

                    // Compares byte by byte over the length of the decoded digest; the first
                    // mismatch discards the code and returns the state to IDLE.
                    for (int n = 0; n < (DataVer.Length); n++)
                    {
                        if (Digest[n] != DataVer[n])
                        {
                            bEnd = false;
                            sConfirmCode = "";
                            EdoCmd = ESTADO_CMD.IDLE;
                            break;
                        }                        
                    }
                }
                else
                {
                    bEnd = false;
                    sConfirmCode = "";
                    EdoCmd = ESTADO_CMD.IDLE;
                }
            }
            else
            {
                EdoCmd = ESTADO_CMD.IDLE;
            }


            return bEnd;
        }

        /// <summary>
        /// Second step after asociacion. It returns false without sending when no code is pending,
        /// which is the case after a failed digest check. A NACK reply throws after the state is
        /// reset to IDLE.
        /// </summary>
        public bool confirmar_asociacion()
        {
            bool bEnd = false;

            if (sConfirmCode == "") return false;



            bEnd = Send("a", new String[] { sConfirmCode });
            if (bEnd)
            {
                EdoCmd = ESTADO_CMD.IDLE;
                if (Respuesta[0].Contains(NACK_STR))
                {
                    bEnd = false;
                    throw new Exception("Error en código de Confirmacion");
                }
                
            }

            return bEnd;
        }

        /// <summary>
        /// First step of a temporary deregistration: sends the device serial, printer serial and
        /// fiscal ID. On a 9-character challenge it stores the code for confirmacion_baja_temp;
        /// unlike asociacion, there is no digest to verify.
        /// </summary>
        public bool baja_temporal( String sSerialImobile, String sSerialPrtr, String sIdFiscal)
        {
            bool bSend = false;
            string[] args = new string[3];
            string sResp;
            args[0] = sSerialImobile;
            args[1] = sSerialPrtr;
            args[2] = sIdFiscal;

            bSend = Send("B", args);
            if (bSend)
            {
                if (Respuesta[0].Length == 9)
                {
                    sResp = Respuesta[0];
                    sConfirmCode = calc_confirm_code_baja(sResp, sSerialImobile, sSerialPrtr, sIdFiscal);
                    EdoCmd = ESTADO_CMD.EN_BAJA_TEMP;
                }
                else
                {
                    bSend = false;
                    sConfirmCode = "";
                }
            }

            if (!bSend)
            {
                EdoCmd = ESTADO_CMD.IDLE;
            }
            return bSend;
        }

        /// <summary>
        /// Sends the stored deregistration code. As in the other confirm calls, the state is reset
        /// before a NACK is turned into an exception.
        /// </summary>
        public bool confirmacion_baja_temp()
        {
            bool bSend = false;

            bSend = Send("b", new string[] { sConfirmCode});
            if (bSend)
            {
                EdoCmd = ESTADO_CMD.IDLE;
                if (Respuesta[0].Contains(NACK_STR))
                {
                    bSend = false;
                    throw new Exception("Error en código de Confirmacion");
                }
            }

            return bSend;
        }

        /// <summary>
        /// iTarget 0 sends CMD_IM_PROG_COM_PC and any other value sends CMD_IM_PROG_COM_PRINTER.
        /// Both numbers go as decimal text; for example, 9600 and 0 become "9600" and "0".
        /// </summary>
        public bool confg_puertos_com( int iBauds, int iParidad, int iTarget )
        {
            bool bSend = false;
            string[] args = new string[2];
            args[0] = iBauds.ToString();
            args[1] = iParidad.ToString();

            if (iTarget == 0)
            {
                bSend = Send(CMD_IM_PROG_COM_PC, args);
            }
            else
            {
                bSend = Send(CMD_IM_PROG_COM_PRINTER, args);
            }

            if (bSend)
            {
                // Success needs an ACK and no NACK anywhere in the first reply field; a reply with
                // neither counts as failure.
                if (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains(ACK_STR))
                {
                    bSend = false;
                }
            }
            return bSend;
        }
        /// <summary>
        /// Sends the five proxy fields in the order given and applies the same ACK/NACK rule as
        /// confg_puertos_com.
        /// </summary>
        public bool confg_proxy(string sEnable, string sUser, string sPass, string sIP, string sPuerto)
        {
            bool bSend = false;
            string[] args = new string[5];
            args[0] = sEnable;
            args[1] = sUser;
            args[2] = sPass;
            args[3] = sIP;
            args[4] = sPuerto;
            bSend = Send(CMD_IM_CONFIGURAR_PROXY, args);
            if (bSend)
            {
                if (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains(ACK_STR))
                {
                    bSend = false;
                }
            }
            return bSend;
        }

        /// <summary>
        /// Success here only needs ACK_STR somewhere in the first reply field; NACK is not tested
        /// separately.
        /// </summary>
        public bool configurar_proxy_eth(string usuario, string clave, string ip, string puerto)
        {
            bool bSend = false;
            string[] args = new string[] {usuario, clave,ip, puerto};
            bSend = Send(CMD_IM_PROG_PROXY_ETH, args);
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Sends the same four fields as configurar_proxy_eth and applies the same ACK rule, but
        /// uses the disable command code.
        /// </summary>
        public bool configurar_proxy_eth_deshabilitar(string usuario, string clave, string ip, string puerto)
        {
            bool bSend = false;
            string[] args = new string[] { usuario, clave, ip, puerto };
            bSend = Send(CMD_IM_PROG_PROXY_ETH_DESHABILITAR, args);
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Sends address, mask and gateway in that order; the ACK test is the only reply check.
        /// </summary>
        public bool configurar_ip_estatica_eth(string ip, string mascara, string puertaenlace)
        {
            bool bSend = false;
            string[] args = new string[] {ip, mascara, puertaenlace};
            bSend = Send(CMD_IM_PROG_IP_ESTATICA_ETH, args);
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Returns six strings: [0] is "true" or "false", [1] to [4] are reply fields 1 to 4, and
        /// [5] is reply field 0 moved to the end. Send runs outside the try, so only the reading of
        /// the reply is guarded. A reply with fewer than five fields lands in the catch and yields
        /// "false" with empty strings.
        /// </summary>
        public string[] obtener_configuracion_proxy_eth()
        {
            bool bSend = false;
            string[] Resp = new string[6];
            bSend = Send("Lx", null);
            try
            {
                if (bSend)
                {
                    Resp[0] = "true";
                    Resp[1] = Respuesta[1]; // usuario
                    Resp[2] = Respuesta[2]; // clave
                    Resp[3] = Respuesta[3]; // ip
                    Resp[4] = Respuesta[4]; // puerto     
                    Resp[5] = Respuesta[0]; // bHabilitado                    
                }
                else
                {
                    Resp[0] = "false";
                    Resp[1] = "";
                    Resp[2] = "";
                    Resp[3] = "";
                    Resp[4] = "";
                    Resp[5] = "";
                }
            }
            catch (Exception)
            {
                Resp[0] = "false";
                Resp[1] = "";
                Resp[2] = "";
                Resp[3] = "";
                Resp[4] = "";
                Resp[5] = "";
            }
            return Resp;
        }

        /// <summary>
        /// The first field of the "Lwi" reply is a '|'-separated list. Element 0 is skipped and
        /// elements 1 to 3 follow the "true" flag; for example, "1|a|m|g" gives
        /// {"true","a","m","g"}. A list with fewer than four elements lands in the catch.
        /// </summary>
        public string[] obtener_configuracion_ip_red_eth()
        {
            bool bSend = false;
            string[] Resp = new string[4];
            bSend = Send("Lwi", null);
            try
            {
                if (bSend)
                {
                    Resp[0] = "true";
                    string[] aux = Respuesta[0].Split('|');
                    Resp[1] = aux[1]; // ip
                    Resp[2] = aux[2]; // mascara
                    Resp[3] = aux[3]; // puerta de enlace
                }
                else
                {
                    Resp[0] = "false";
                    Resp[1] = "";
                    Resp[2] = "";
                    Resp[3] = "";
                }
            }
            catch (Exception)
            {
                Resp[0] = "false";
                Resp[1] = "";
                Resp[2] = "";
                Resp[3] = "";
            }
            return Resp;
        }

        /// <summary>
        /// Writes one Wi-Fi profile: profile numbers above 1 are refused, and an empty network name
        /// returns false without sending. The profile number, network name, password and security
        /// type are sent in that order.
        /// </summary>
        public bool configurar_red_wifi( tImobileInfo tInfo, int iPerfil )
        {
            bool bSend = false;

            if (iPerfil > 1) return false;

            string[] args = new String[] {iPerfil.ToString(),tInfo.RedWifi, tInfo.Password, tInfo.TipoSeguridad};
            
            if (tInfo.RedWifi.Length == 0) return bSend;

            bSend = Send(CMD_IM_PROG_WIFI, args);
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else bSend = false;
            }
            return bSend;
        }

        public bool obtener_scan_redes_wifi(List<String> lData)
        {
            bool bSend = false;
            bool bRx = true; // Por defecto asume correcto
            lData.Clear();
            bSend = Send(CMD_IM_LECTURA_REDES_DISPO, null);
            if (bSend)
            {
                // La impresora no supporta o no se pudo el comando
                // Se realiza un scan en ese momento y se presenta el Resultado
                // No debe tomar mas de 50s
                // respuesta NACK en caso de un error en el scan o en la interfaz
                if (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains("\u0005")) 
                {
                    bSend = false;
                }
                else
                {
                    String sData = "";
                    do
                    {
                        // Each ACK asks for the next line; a null read ends the loop as a failure.
                        bSend = send_char(ACK_STR);
                        if (bSend)
                        {
                            sData = leer();
                            if (sData == null)
                            {
                                bRx = false;
                                break;
                            }
                            if (sData.Length > 1)
                            {
                                String[] pp = sData.Split('|');
                                // For example, "Net|-60" becomes "SSID: Net, nivel de señal: -60".
                                sData = "SSID: " + pp[0] + ", nivel de señal: " + pp[1];
                                lData.Add(sData);
                            }

                            // bRx is true only once the terminating line has been seen; the loop
                            // exits on that line or when an ACK cannot be sent.
                            if (sData.Contains("\u0004")) bRx = true;
                            else bRx = false;
                        }
                    } while (bSend && ( !sData.Contains("\u0004")));
                }
            }
            return (bSend && bRx);
        }

        /// <summary>
        /// DHCP mode sends its command with no arguments. Static mode sends "0" followed by
        /// address, mask, gateway and DNS server, and refuses an empty address without sending.
        /// </summary>
        public Boolean configurar_parametros_red_wifi(tImobileWifiParameters tInfo)
        {
            bool bSend = false;

            if (tInfo.IPtype == IP_TYPE.DHCP)
            {
                bSend = Send(CMD_IM_PROG_IP_PARAM_DHCP, null);
            }
            else
            {
                string[] args = new String[] { "0", tInfo.IpAddress, tInfo.SubnetMask, tInfo.GatewayIP, tInfo.DnsServerIP };
                if (tInfo.IpAddress.Length == 0) return bSend;
                bSend = Send(CMD_IM_PROG_IP_PARAM, args);
            }

            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else bSend = false;
            }

            return bSend;
        }

        // Configura APN, USERNAME Y PASSWORD PARA GPRS/UMTS
        public bool configurar_gprs(tImobileInfo tInfo)
        {
            bool bSend = false;
            string[] args = new string[] { tInfo.APN, tInfo.UsuarioAPN, tInfo.Password};
            if (tInfo.APN.Length == 0) return bSend;
            bSend = Send(CMD_IM_PROG_GPRS, args);
            if (bSend && (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains(ACK_STR)))
            {
                bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Copies the first three reply fields into network name, password and security type.
        /// tInfo.Password is also written by obtener_conf_gprs, so whichever read runs last decides
        /// its value.
        /// </summary>
        public bool obtener_conf_red_wifi(ref tImobileInfo tInfo)
        {
            bool bSend = false;
            bSend = Send(CMD_IM_LECTURA_CNF_WIFI,null);
            if (bSend)
            {
                tInfo.RedWifi = Respuesta[0];
                tInfo.Password = Respuesta[1];
                tInfo.TipoSeguridad = Respuesta[2];
            }
            return bSend;
        }

        //comando para leer la configuracion de GPRS
        public bool obtener_conf_gprs(ref tImobileInfo tInfo)
        {
            bool bSend = false;
            bSend = Send(CMD_IM_LECTURA_CNF_GPRS,null);
            if (bSend)
            {
                if (Respuesta.Length > 1)
                {
                    tInfo.APN = Respuesta[0];
                    tInfo.UsuarioAPN = Respuesta[1];
                    tInfo.Password = Respuesta.Length > 2 ? Respuesta[2] : "";
                }
                else
                {
                    tInfo.APN = "";
                    tInfo.UsuarioAPN = "";
                    tInfo.Password = "";
                }
            }
            return bSend;
        }
        /// <summary>
        /// Checks that the reply echoes CMD_IM_STATUS_SV and carries a 4-character model, a
        /// 2-character country and a 6-character firmware version. It then maps the model to
        /// ModeloIndex by substring match against VE02, VE03 and VE04; for example, model "VE03"
        /// gives index 1.
        /// </summary>
        public bool status_sv(ref tImobileStatusSV tSvResp)
        {
            bool bSend = false;
            string[] ModelosValidos = {"VE02","VE03","VE04"};

            bSend = Send(CMD_IM_STATUS_SV,null);
            int i=0;
            if (bSend)
            {
                if (!(Respuesta[0].Contains(CMD_IM_STATUS_SV))) bSend = false;
                else if (Respuesta[1].Length != 4) bSend = false;
                  else if (Respuesta[2].Length != 2) bSend = false;
                  else if (Respuesta[3].Length != 6) bSend = false;
                  else
                  {
                      tSvResp.ModeloHw = Respuesta[1];
                      tSvResp.Pais = Respuesta[2];
                      tSvResp.VersionFw = Respuesta[3];
                      for (i = 0; i < 3; i++)
                      {
                          if (tSvResp.ModeloHw.Contains(ModelosValidos[i]))
                          {
                              tSvResp.ModeloIndex = i;
                              break;
                          }
                      }
                  }
                  // i reaches 3 only when the lookup loop ran to the end without a match, so an
                  // unknown model throws. A failed length check leaves i at 0 and just returns
                  // false.
                  if (i == 3)
                  {
                      bSend = false;
                      throw new Exception("Error Hardware No reconocido");
                  }
            }

            return bSend;
        }

        /// <summary>
        /// Asks the device for a firmware update. A NACK, or a reply without ACK, throws rather
        /// than returning false.
        /// </summary>
        public bool solicitar_actualizacion_fw()
        {
            bool bSend = false;
            bSend = Send("F",null);
            if (bSend)
            {
                if (Respuesta[0].Contains(NACK_STR)  || !Respuesta[0].Contains(ACK_STR))
                {
                    bSend = false;
                    throw new Exception("Error en código de Confirmacion");
                }
            }
            return bSend;
        }

        /// <summary>
        /// Field 0 is the device serial and field 1 the MAC, so the reply order differs from the
        /// assignment order here. A reply with fewer than nine fields throws inside the try after
        /// earlier fields are already written, so the caller can get false together with a partly
        /// updated object.
        /// </summary>
        public bool obtener_configuracion(ref tImobileInfo tConfig)
        {
            bool bSend = false;
            bSend = Send(CMD_IM_LECTURA_CONFIG, null);
            try
            {
                if (bSend)
                {
                    tConfig.MAC = Respuesta[1];
                    tConfig.SerialImobile = Respuesta[0];
                    tConfig.SerialImpresora = Respuesta[2];
                    tConfig.ID_Fiscal = Respuesta[3];
                    tConfig.HostItax = Respuesta[4];
                    tConfig.ServicioItax = Respuesta[5];
                    tConfig.HostFabrica = Respuesta[6];
                    tConfig.ServicioFwUp = Respuesta[7];
                    tConfig.Version = Respuesta[8];
                }
            }
            catch (Exception)
            {
                bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Maps the one-letter mode in field 0 to a text name, showing unknown letters as "ERROR",
        /// then copies fields 1, 2 and 4 to 6 as they are.
        /// </summary>
        public bool obtener_estado(ref tImobileEstado tStatus, String tipo = "")
        {
            bool bSend = false;
            bSend = Send(CMD_IM_LECTURA_ESTADO, null);
            if (bSend)
            {
                switch (Respuesta[0])
                {
                    case "F": tStatus.ModoImobile = "FABRICA"; break;
                    case "S": tStatus.ModoImobile = "SERIALIZACION"; break;
                    case "R": tStatus.ModoImobile = "REGISTRO"; break;
                    case "C": tStatus.ModoImobile = "CONFIGURACION"; break;
                    case "A": tStatus.ModoImobile = "AUDITORIA"; break;
                    case "T": tStatus.ModoImobile = "SERVICIO"; break;
                    case "B": tStatus.ModoImobile = "BAJA DEFINITIVA"; break;
                    case "E": tStatus.ModoImobile = "ERROR"; break;
                    default: tStatus.ModoImobile = "ERROR"; break;
                }
                tStatus.FechaImobile = Respuesta[1];
            	tStatus.HoraImobile = Respuesta[2];
                // The last sent Z is only reported in modes A and C; other modes show "-" even
                // when field 3 is present.
                if (Respuesta[0] == "A" ||
                    Respuesta[0] == "C")
                {
                    tStatus.UltimoZEnv = Respuesta[3];
                }
                else
                {
                    tStatus.UltimoZEnv = "-";
                }
            	tStatus.UltimaConSiTax = Respuesta[4];
            	tStatus.UltimaConSFab = Respuesta[5];
            	tStatus.NumIntTec = Respuesta[6];
                // Any "S" in field 7 marks an update as pending.
                tStatus.PendingUpdate = Respuesta[7].Contains("S");
                // Field 8 is read only when tipo is "04"; for other types it need not be in the
                // reply, and EstadoImobile is left empty.
                switch (tipo)
                {
                    case "02" : tStatus.EstadoImobile = ""; break;
                    case "04": tStatus.EstadoImobile = Respuesta[8]; break;
                    default: tStatus.EstadoImobile = ""; break;
                }
            }
            return bSend;
        }

        /// <summary>
        /// Appends every reply field to the caller's list without clearing it first.
        /// </summary>
        public bool obtener_errores(ref List<String> ListaErrores)
        {
            bool bSend = false;
            
            bSend = Send(CMD_IM_LECTURA_ERRORES, null);
            if (bSend)
            {
                foreach (String x in Respuesta) ListaErrores.Add(x);
            }

            return bSend;
        }

        /// <summary>
        /// Joins the first three entries of FechaIni with no separator into one argument; for
        /// example, "aa", "bb", "cc" becomes "aabbcc". A first field exactly equal to NACK_STR
        /// means failure. Otherwise all fields are appended to a list that is not cleared.
        /// </summary>
        public bool obtener_errores(String[] FechaIni, ref List<String> ListaErrores)
        {
            bool bSend = false;
            String[] args = new String[1];
            args[0] = FechaIni[0] + FechaIni[1] + FechaIni[2];

            bSend = Send(CMD_IM_LECTURA_ERRORES_FECHA, args);
            if (bSend)
            {
                if (Respuesta[0] != NACK_STR)
                {
                    foreach (String x in Respuesta)
                    {
                        ListaErrores.Add(x);
                    }
                }
                else bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// Hands the whole reply array to the caller on success; on failure InfoConf keeps its old
        /// value.
        /// </summary>
        public bool obtener_conf_puertos( ref String[] InfoConf)
        {
            bool bSend = false;

            bSend = Send(CMD_IM_LECTURA_CNF_PUERTOS, null);
            if (bSend)
            {
                InfoConf = Respuesta;
            }

            return bSend;
        }

        #endregion
        
        #region Metodos Privados
        /// <summary>
        /// Builds a 9-digit code in three steps. The challenge hash is shifted left 3 bits and
        /// XORed with the serial hash, then shifted 7 more bits and XORed with the salt hash, then
        /// reduced modulo 999999999. Bits shifted past bit 31 are dropped.
        /// </summary>
        private String calc_confirm_code_srlz(String sCodigo, String sSerial)
        {
            UInt32 hash;
            String sHash;
            hash = buffer_hash(sCodigo);
            hash = hash << 3;
            hash = hash ^ buffer_hash(sSerial);
            hash = hash << 7;
            hash = hash ^ buffer_hash(SRLZ_CODE);
            // The remainder lies in 0..999999998, so the D9 format always yields exactly nine
            // digits; for example, 42 becomes "000000042".
            hash = hash % 999999999;
            sHash = String.Format("{0,9:D9}", hash);
            return sHash;
        }

        /// <summary>
        /// Uses the same scheme as calc_confirm_code_srlz with four inputs and shifts of 3, 5, 3
        /// and 7 bits. The inputs are challenge, printer serial, fiscal ID and device serial, then
        /// the association salt. Changing the order or any shift changes every code.
        /// </summary>
        private String calc_confirm_code_asoc(String sCodigo, String sSerial, String sSerialImp, String sIdFiscal)
        {
            UInt32 hash;
            String sHash;
            hash = buffer_hash(sCodigo);
            hash = hash << 3;
            hash = hash ^  buffer_hash(sSerialImp);
            hash = hash << 5;
            hash = hash ^ buffer_hash(sIdFiscal);
            hash = hash << 3;
            hash = hash ^ buffer_hash(sSerial);
            hash = hash << 7;
            hash = hash ^ buffer_hash(CONF_CODE);
            hash = hash % 999999999;
            sHash = String.Format("{0,9:D9}", hash);
            return sHash;
        }

        /// <summary>
        /// Deregistration variant: challenge, fiscal ID, device serial and printer serial, then the
        /// salt, with 3, 3, 3 and 7 bit shifts between steps. The input order differs from
        /// calc_confirm_code_asoc.
        /// </summary>
        private String calc_confirm_code_baja(String sCodigo, String sSerial, String sSerialImp, String sIdFiscal)
        {
            UInt32 hash;
            String sHash;
            hash = buffer_hash(sCodigo);
            hash = hash << 3;
            hash = hash ^  buffer_hash(sIdFiscal);
            hash = hash << 3;
            hash = hash ^ buffer_hash(sSerial);
            hash = hash << 3;
            hash = hash ^ buffer_hash(sSerialImp);
            hash = hash << 7;
            hash = hash ^ buffer_hash(BAJA_CODE);
            hash = hash % 999999999;
            sHash = String.Format("{0,9:D9}", hash);
            return sHash;
        }
        
        /// <summary>
        /// Unlock variant over challenge, fiscal ID and device serial, with shifts of 3, 3 and 7
        /// bits before the unlock salt.
        /// </summary>
        private String calc_confirm_code_desbloq(String sCodigo, String sSerial, String sIdFiscal)
        {
            UInt32 hash;
            String sHash;
            hash = buffer_hash(sCodigo);
            hash = hash << 3;
            hash = hash ^  buffer_hash(sIdFiscal);
            hash = hash << 3;
            hash = hash ^ buffer_hash(sSerial);
            hash = hash << 7;
            hash = hash ^ buffer_hash(DESBLOQ_CODE);
            hash = hash % 999999999;
            sHash = String.Format("{0,9:D9}", hash);
            return sHash;
        }
        /// <summary>
        /// Folds a string's UTF-8 bytes into a value below 999999. Step ix mixes byte ix and its
        /// mirror byte from the end, and the value is reduced modulo 999999 at every step so the
        /// next shifts stay small. For example, "AB" (65, 66): step 0 gives 65, then
        /// (65&lt;&lt;4)^66=1106; step 1 gives (1106&lt;&lt;3)^66=8914, then
        /// (8914&lt;&lt;4)^65=142689.
        /// </summary>
        private UInt32 buffer_hash(String sBuffer)
        {
            Int32 iLen,ix;
            UInt32 chMin,chMax,chHash;
            byte[] BufferIN = UTF8Encoding.UTF8.GetBytes(sBuffer);

            iLen = BufferIN.Length;
            chHash = 0;
            for (ix = 0; ix < iLen; ix++)
            {
                chMin = BufferIN[ix];
                chMax = BufferIN[iLen - ix - 1];
                // Shift binds tighter than XOR in C#, so this reads as (chHash << 3) ^ chMin.
                chHash = chHash << 3 ^ chMin;
                chHash = chHash << 4 ^ chMax;
                chHash = chHash % 999999;
            }
            return chHash;
        }
        #endregion

        /// <summary>
        /// Returns reply fields 0 and 2 of the last Z; field 1 is not passed on. A NACK in field 0
        /// means failure and leaves both outputs unchanged.
        /// </summary>
        public bool leer_ultimo_Z(ref String sData, ref String sData2)
        {
            bool bEnd = false;

            bEnd = Send(CMD_IM_LECTURA_LAST_Z, null);
            if (bEnd)
            {
                if (!Respuesta[0].Contains(NACK_STR))
                {
                    sData = Respuesta[0];
                    sData2 = Respuesta[2];
                }
                else
                    bEnd = false;
            }

            return bEnd;
        }

        public bool leer_Z_fecha(ref String sData, String[] sArgs)
        {
            bool bEnd = false;
            bool bRx = true;
            String sResp = "";

            bEnd = Send(CMD_IM_LECTURA_Z_FECHA, sArgs);
            if (bEnd)
            {
                if (Respuesta[0].Contains(NACK_STR))
                {
                    bEnd = false;
                }
                else
                {
                    do
                    {
                        bEnd = send_char(ACK_STR);
                        if (bEnd)
                        {
                            sResp = leer();
                            // A null read stops the transfer and reports failure, though earlier
                            // chunks remain appended to sData.
                            if (sResp == null)
                            {
                                bRx = false;
                                break;
                            }
                            if (sResp.Contains("\u0004")) bRx = true;
                            else
                            {
                                sData += sResp;
                                bRx = false;
                            }
                        }
                    } while (bEnd && (!sResp.Contains("\u0004")));
                }
            }
            return (bEnd && bRx);

        }

        /// <summary>
        /// Uses the same reply handling as leer_ultimo_Z, for the report selected by sArgs.
        /// </summary>
        public bool leer_Z_numero(ref String sData, ref String sData2, String[] sArgs)
        {

            bool bEnd = false;

            bEnd = Send(CMD_IM_LECTURA_Z_NUM, sArgs);
            if (bEnd)
            {
                if (!Respuesta[0].Contains(NACK_STR))
                {
                    sData = Respuesta[0];
                    sData2 = Respuesta[2];
                }
                else
                    bEnd = false;
            }
            return bEnd;

        }

        /// <summary>
        /// Passes the raw reply fields to the caller without checking them.
        /// </summary>
        public bool obtener_diagnostico(ref String[] sData)
        {
            bool bEnd = false;

            bEnd = Send(CMD_IM_DIAGNOSTICO, null);
            if (bEnd)
            {
                sData = Respuesta;
            }
            return bEnd;
        }

        public bool obtener_info_wifi(ref List<String> sData)
        {
            bool bSend = false;
            bool bRx = false;
            try
            {
                sData.Clear();

                bSend = Send(CMD_IM_LECTURA_CNF_WIFI_PROP, null);
                if (bSend)
                {
                    if (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains("\u0005"))
                    {
                        bSend = false;
                    }
                    else
                    {
                        String sData2 = "";
                        int cont = 0;
                        do
                        {
                            cont++;
                            bSend = send_char(ACK_STR);
                            if (bSend)
                            {
                                sData2 = leer();
                                if (sData2 == null)
                                {
                                    bRx = false;
                                    break;
                                }
                                if (sData2 == "|||" || cont == 7)
                                {
                                    bSend = send_char("\u0004");
                                    bRx = false;
                                    break;
                                }
                                if (sData2.Length > 1)
                                {
                                    String[] pp = sData2.Split('|');
                                    // A line with fewer than four '|' fields still adds four "ND",
                                    // so later positions in the list keep their meaning.
                                    if (pp.Length >= 4)
                                    {
                                        sData.Add(pp[0]);
                                        sData.Add(pp[1]);
                                        sData.Add(pp[2]);
                                        sData.Add(pp[3]);
                                    }
                                    else
                                    {
                                        sData.Add("ND");
                                        sData.Add("ND");
                                        sData.Add("ND");
                                        sData.Add("ND");
                                    }
                                }

                                if (sData2.Contains("\u0004"))
                                    if (sData.Count > 0) bRx = true;
                                    else bRx = false;
                                else
                                    bRx = false;
                            }
                        } while (bSend && (!sData2.Contains("\u0004")));
                    }
                }
                if ((bSend && bRx))
                {
                    // Pads to two profiles' worth (eight entries). With more than eight entries
                    // nothing is removed, so every later position moves.
                    if (sData.Count < 8)
                    {
                        for (int x = sData.Count, w = 0; w < (8 - x); w++)
                        {
                            sData.Add("ND");
                        }
                    }

                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                }
                else return false;

                // The MAC is taken from an extra leer() after Send rather than from Respuesta; a
                // NACK in it ends the call with false.
                bSend = Send(CMD_IM_LECTURA_CNF_WIFI_MAC, null);
                if (bSend)
                {
                    String sResp = "";
                    sResp = leer();
                    if (!sResp.Contains(NACK_STR))
                    {
                        sData.Add(sResp);
                    }
                    else bSend = false;
                }

                if (!bSend) return false;

                bSend = Send("Lwi", null);
                if (bSend)
                {
                    String sResp = "";
                    sResp = leer();
                    if (!sResp.Contains(NACK_STR))
                    {
                        String[] pp = sResp.Split('|');
                        // A first '|' field of "1" means DHCP; any other value means static.
                        if (pp[0] == "1") sData.Add(IP_TYPE.DHCP.ToString());
                        else sData.Add(IP_TYPE.STATIC.ToString());
                        sData.Add(pp[1]);
                        sData.Add(pp[2]);
                        sData.Add(pp[3]);
                        sData.Add(pp[4]);
                    }
                    else bSend = false;
                }
                return bSend;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads only the profile block of obtener_info_wifi, producing the same layout up to the
        /// five trailing "ND" entries. Here the stream may run to ten reads. Hitting "|||" or that
        /// limit also clears bSend, so the call returns false either way.
        /// </summary>
        public bool obtener_info_wifi_sola(ref List<String> sData)
        {
            bool bSend = false;
            bool bRx = false;
            try
            {
                sData.Clear();

                bSend = Send(CMD_IM_LECTURA_CNF_WIFI_PROP, null);
                if (bSend)
                {
                    if (Respuesta[0].Contains(NACK_STR) || !Respuesta[0].Contains("\u0005"))
                    {
                        bSend = false;
                    }
                    else
                    {
                        String sData2 = "";
                        int cont = 0;
                        do
                        {
                            cont++;
                            bSend = send_char(ACK_STR);
                            if (bSend)
                            {
                                sData2 = leer();
                                if (sData2 == null)
                                {
                                    bRx = false;
                                    break;
                                }
                                if (sData2 == "|||")
                                {
                                    bSend = send_char("\u0004");
                                    bSend = false;
                                    bRx = false;
                                    break;
                                }

                                if (sData2 != "|||" && cont == 10)
                                {
                                    bSend = send_char("\u0004");
                                    bSend = false;
                                    bRx = false;
                                    break;
                                }

                                if (sData2.Length > 1)
                                {
                                    String[] pp = sData2.Split('|');
                                    if (pp.Length >= 4)
                                    {
                                        sData.Add(pp[0]);
                                        sData.Add(pp[1]);
                                        sData.Add(pp[2]);
                                        sData.Add(pp[3]);
                                    }
                                    else
                                    {
                                        sData.Add("ND");
                                        sData.Add("ND");
                                        sData.Add("ND");
                                        sData.Add("ND");
                                    }
                                }

                                if (sData2.Contains("\u0004"))
                                    if (sData.Count > 0) bRx = true;
                                    else bRx = false;
                                else
                                    bRx = false;
                            }
                        } while (bSend && (!sData2.Contains("\u0004")));
                    }
                }
                if ((bSend && bRx))
                {
                    if (sData.Count < 8)
                    {
                        for (int x = sData.Count, w = 0; w < (8 - x); w++)
                        {
                            sData.Add("ND");
                        }
                    }

                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                    sData.Add("ND");
                }
                else return false;

                return bSend;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the list and adds the single MAC line read after Send. A NACK returns false with
        /// the list left empty.
        /// </summary>
        public bool obtener_info_mac_sola(ref List<String> sData)
        {
            bool bSend = false;
            try
            {
               sData.Clear();

                bSend = Send(CMD_IM_LECTURA_CNF_WIFI_MAC, null);
                if (bSend)
                {
                    String sResp = "";
                    sResp = leer();
                    if (!sResp.Contains(NACK_STR))
                    {
                        sData.Add(sResp);
                    }
                    else bSend = false;
                }
                return bSend;
            }
            catch (Exception)
            {
               return false;
            }

            
        }

        /// <summary>
        /// Clears the list and adds the IP mode plus four fields from the "Lwi" line, as in the
        /// last step of obtener_info_wifi. A line with fewer than five '|' fields lands in the
        /// catch, possibly after some entries were added.
        /// </summary>
        public bool obtener_info_ip_sola(ref List<String> sData)
        {
            bool bSend = false;
            try
            {
                sData.Clear();

                bSend = Send("Lwi", null);
                if (bSend)
                {
                    String sResp = "";
                    sResp = leer();
                    if (!sResp.Contains(NACK_STR))
                    {
                        String[] pp = sResp.Split('|');
                        if (pp[0] == "1") sData.Add(IP_TYPE.DHCP.ToString());
                        else sData.Add(IP_TYPE.STATIC.ToString());
                        sData.Add(pp[1]);
                        sData.Add(pp[2]);
                        sData.Add(pp[3]);
                        sData.Add(pp[4]);
                    }
                    else bSend = false;
                }
                return bSend;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Needs a reply without NACK whose first eight fields are each exactly five characters,
        /// copied into sData, which must already have at least eight slots. A bad field stops the
        /// copy but leaves earlier fields written.
        /// </summary>
        public bool leer_flags(ref String[] sData)
        {
            bool bSend = false;
            int i = 0;
            bSend = Send(CMD_IM_LEER_FLAGS, null);
            if (bSend)
            {
                if (Respuesta[0].Contains(NACK_STR))
                {
                    bSend = false;
                }
                else
                {
                    for (i = 0; i < 8; i++)
                    {
                        if (Respuesta[i].Length != 5)
                        {
                            bSend = false;
                            break;
                        }
                        else
                            sData[i] = Respuesta[i];
                    }
                }
            }
            return bSend;
        }

        /// <summary>
        /// Sends one flag name and its value; success is an ACK in the first reply field.
        /// </summary>
        public bool configurar_flags(String cFlag, String cValue)
        {
            bool bSend = false;

            bSend = Send(CMD_IM_CONFIGURAR_FLAGS, new String[]{cFlag,cValue});
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else
                    bSend = false;
            }
            return bSend;
        }
        /// <summary>
        /// Fills user and password only when both reply fields are non-empty. A reply with only a
        /// non-empty first field lands in the catch and returns false.
        /// </summary>
        public bool leer_user_pag_WIFI(ref String sUser, ref String sPassword)
        {
            bool bSend = false;
            try
            {
                bSend = Send(CMD_IM_LECTURA_CNF_USER_WEB_WIFI, null);
                if (bSend)
                {
                    if (Respuesta[0].Contains(NACK_STR))
                    {
                        bSend = false;
                    }
                    else
                    if (Respuesta[0].Length == 0 || Respuesta[1].Length == 0)
                        bSend = false;
                    else
                    {
                        sUser = Respuesta[0];
                        sPassword = Respuesta[1];
                    }
                }
                return bSend;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the start and end hours of the upload window. The result is only whether Send
        /// succeeded; the reply is not examined.
        /// </summary>
        public bool conf_hora_upload(String sHoraIni, String sHoraFin)
        {
            String[] args = new string[] { sHoraIni, sHoraFin };
            bool bEnd = false;

            bEnd = Send(CMD_IM_PROG_UPLOAD, args);

            return bEnd;
        }

        /// <summary>
        /// Sets the iTax URL, then the firmware URL. The second command is only sent when the first
        /// succeeds, so a false result may still mean the iTax URL was written. The ref arguments
        /// are not changed.
        /// </summary>
        public bool conf_url_server(ref String sItax, ref String sFirmware)
        {
            bool bEnd = false;
            bEnd = Send(CMD_IM_PROG_ITAX_URL, new String[] { sItax });

            if (!bEnd)
            {
                return bEnd;
            }

            bEnd = Send(CMD_IM_PROG_FIRW_URL, new String[] { sFirmware });

            return bEnd;

        }


        /// <summary>
        /// Field 0 is the date and field 1 the time, while the parameters come in the opposite
        /// order, Hora first.
        /// </summary>
        public bool get_fecha(ref String Hora, ref String Fecha)
        {
            bool bEnd = false;
            bEnd = Send(CMD_IM_LECTURA_FECHA, null);

            if (bEnd)
            {
                Fecha = Respuesta[0];
                Hora = Respuesta[1];
            }

            return bEnd;
        }

        /// <summary>
        /// Returns the upload window as the first two reply fields, start then end.
        /// </summary>
        public bool get_hora_upload(ref String HoraIni, ref String HoraFin)
        {
            bool bEnd = false;
            bEnd = Send(CMD_IM_LECTURA_CONFIG_UPLOAD, null);

            if (bEnd)
            {
                HoraIni = Respuesta[0];
                HoraFin = Respuesta[1];
            }

            return bEnd;
        }

        /// <summary>
        /// Access-point mode is sent as "0" and the other mode as "1"; success is an ACK in the
        /// first reply field.
        /// </summary>
        public bool configurar_modo_modulo_wifi(bool bModoAP)
        {
            bool bSend = false;
            string sMODE = "1";
            if (bModoAP) sMODE = "0";

            bSend = Send(CMD_IM_CAMBIAR_MODO_MODULO_WIFI, new String[] { sMODE });
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else
                    bSend = false;
            }
            return bSend;

        }

        /// <summary>
        /// Resets the web-page user; success is an ACK in the first reply field.
        /// </summary>
        public bool reiniciar_conf_user_pag()
        {
            bool bSend = false;

            bSend = Send(CMD_IM_PROG_RESET_USUARIO_PAG_WIFI, null);
            if (bSend)
            {
                if (Respuesta[0].Contains(ACK_STR))
                {
                    bSend = true;
                }
                else
                    bSend = false;
            }
            return bSend;
        }

        /// <summary>
        /// User and password must each be 1 to 64 characters, otherwise false is returned without
        /// sending; for example, a 65-character password is refused here.
        /// </summary>
        public bool conf_user_pag_WIFI(String sUser, String sPassword)
        {
            bool bSend = false;
            if (sUser.Length == 0 || sUser.Length > 64 || sPassword.Length == 0 || sPassword.Length > 64) return false;

            bSend = Send(CMD_IM_PROG_USUARIO_PAG_WIFI, new String[] {sUser,sPassword});
            if (bSend)
                {
                    if (Respuesta[0].Contains(ACK_STR))
                    {
                        bSend = true;
                    }
                    else
                        bSend = false;
                }
            return bSend;
        }
    }
}
