/*
 * Checks the configuration calls of tImobileCmd against the device. Each test writes a setting,
 * reads it back and compares the result, and several then send a value that must be refused with
 * false. The tests share one connection through the Imobile collection, so whatever one test
 * leaves configured is still there for the next.
 */
using System;
using System.Collections.Generic;
using ImobileClasses;
using Xunit;

namespace ImobileClasses.Tests
{
    [Collection("Imobile")]
    public class ConfiguracionTests
    {
        private readonly tImobileCmd imobile;

        /// <summary>
        /// xUnit passes in the single Dispositivo of the collection; these tests only borrow its
        /// connection and never close it.
        /// </summary>
        public ConfiguracionTests(Dispositivo dispositivo)
        {
            imobile = dispositivo.Imobile;
        }

        [Fact]
        public void PuertosDelPcYDeLaImpresora()
        {
            String[] conf = null;

            // The third argument picks the pair: 0 sets the first two values read back and 1 the
            // last two, so the two calls together give 3, 0, 5, 1.
            Assert.True(imobile.confg_puertos_com(3, 0, 0));
            Assert.True(imobile.confg_puertos_com(5, 1, 1));
            Assert.True(imobile.obtener_conf_puertos(ref conf));
            Assert.Equal(new[] { "3", "0", "5", "1" }, conf);
        }

        [Fact]
        public void DatosMoviles()
        {
            tImobileInfo info = new tImobileInfo(), leido = new tImobileInfo();
            info.APN = "internet.movil";
            info.UsuarioAPN = "movil";
            info.Password = "clave";

            Assert.True(imobile.configurar_gprs(info));
            Assert.True(imobile.obtener_conf_gprs(ref leido));
            Assert.Equal("internet.movil", leido.APN);
            Assert.Equal("movil", leido.UsuarioAPN);
            Assert.Equal("clave", leido.Password);

            // Without a password the device answers two lines.
            info.Password = "";
            Assert.True(imobile.configurar_gprs(info));
            Assert.True(imobile.obtener_conf_gprs(ref leido));
            Assert.Equal("movil", leido.UsuarioAPN);
            // leido still holds clave from the first read, so this checks that the two-line answer
            // clears Password rather than leaving the old value.
            Assert.Equal("", leido.Password);

            info.APN = "";
            // An empty APN makes the call return false rather than throw.
            Assert.False(imobile.configurar_gprs(info));
        }

        [Fact]
        public void ProxyConfiguradoDeshabilitadoYHabilitado()
        {
            Assert.True(imobile.confg_proxy("1", "usuario", "clave", "proxy.ejemplo.test", "3128"));
            // The array read back is the string true, then user, password, host and port, and last
            // the enable flag, which is the first argument of confg_proxy.
            Assert.Equal(new[] { "true", "usuario", "clave", "proxy.ejemplo.test", "3128", "1" }, imobile.obtener_configuracion_proxy_eth());

            Assert.True(imobile.configurar_proxy_eth_deshabilitar("otro", "clave2", "proxy2.ejemplo.test", "8080"));
            // The deshabilitar variant stores the same data with the flag at 0, and
            // configurar_proxy_eth then sets it back to 1.
            Assert.Equal(new[] { "true", "otro", "clave2", "proxy2.ejemplo.test", "8080", "0" }, imobile.obtener_configuracion_proxy_eth());

            Assert.True(imobile.configurar_proxy_eth("otro", "clave2", "proxy2.ejemplo.test", "8080"));
            Assert.Equal("1", imobile.obtener_configuracion_proxy_eth()[5]);
        }

        [Fact]
        public void IpEstaticaEthernet()
        {
            String hora = "", fecha = "";

            Assert.True(imobile.configurar_ip_estatica_eth("192.0.2.40", "255.255.255.0", "192.0.2.1"));
            // The reply starts with true and is followed by the address, mask and gateway in the
            // order they were given.
            Assert.Equal(new[] { "true", "192.0.2.40", "255.255.255.0", "192.0.2.1" }, imobile.obtener_configuracion_ip_red_eth());
            // The second copy of the Lwi answer, left unread, is not taken as the next reply.
            Assert.True(imobile.get_fecha(ref hora, ref fecha));
            Assert.Equal(DateTime.Now.ToString("ddMMyy"), fecha);

            // An address with only three octets is refused.
            Assert.False(imobile.configurar_ip_estatica_eth("192.0.2", "255.255.255.0", "192.0.2.1"));
        }

        [Fact]
        public void FlagsConfiguradosYLeidos()
        {
            String[] flags = new String[8];

            Assert.True(imobile.configurar_flags("3", "1"));
            Assert.True(imobile.leer_flags(ref flags));
            // Each flag reads back as FLG, its index and its value, so flag 3 set to 1 gives
            // FLG31.
            Assert.Equal("FLG31", flags[3]);

            // Index 9 is past the eight flags the test reads, so it is refused.
            Assert.False(imobile.configurar_flags("9", "1"));
        }

        [Fact]
        public void HoraDeUpload()
        {
            String ini = "", fin = "";

            // Both times are HHmmss strings: 01:00:00 and 02:30:00.
            Assert.True(imobile.conf_hora_upload("010000", "023000"));
            Assert.True(imobile.get_hora_upload(ref ini, ref fin));
            Assert.Equal("010000", ini);
            Assert.Equal("023000", fin);
        }

        [Fact]
        public void UrlsDeLosServidores()
        {
            String itax = "https://itax.ejemplo.test/ws", firmware = "https://fw.ejemplo.test/fw";
            tImobileInfo leido = new tImobileInfo();

            // The URLs are passed by ref, so the read-back is compared with whatever the call
            // leaves in them.
            Assert.True(imobile.conf_url_server(ref itax, ref firmware));
            Assert.True(imobile.obtener_configuracion(ref leido));
            Assert.Equal(itax, leido.HostItax);
            Assert.Equal(firmware, leido.HostFabrica);
        }

        [Fact]
        public void ActualizacionDeFirmwarePendiente()
        {
            tImobileEstado estado = new tImobileEstado();

            Assert.True(imobile.solicitar_actualizacion_fw());
            Assert.True(imobile.obtener_estado(ref estado));
            Assert.True(estado.PendingUpdate);
        }

        [Fact]
        public void ErroresTodosYDesdeUnaFecha()
        {
            List<String> errores = new List<String>();

            Assert.True(imobile.obtener_errores(ref errores));
            // The first entry is the two-digit count of the error codes that follow.
            Assert.Equal(new[] { "02", "E001", "E017" }, errores);

            errores.Clear();
            // With a date, only the errors from that day on are kept, and the count falls to 01.
            Assert.True(imobile.obtener_errores(new[] { "11", "12", "26" }, ref errores));
            Assert.Equal(new[] { "01", "E017" }, errores);
        }

        [Fact]
        public void ReportesZ()
        {
            String numero = "", texto = "";

            Assert.True(imobile.leer_ultimo_Z(ref numero, ref texto));
            // These values come from the Z reports the device already holds, and 0042 is the
            // newest of them.
            Assert.Equal("0042", numero);
            Assert.Equal("REPORTE Z 0042 VENTAS 980.50", texto);

            Assert.True(imobile.leer_Z_numero(ref numero, ref texto, new[] { "0041" }));
            Assert.Equal("REPORTE Z 0041 VENTAS 1520.00", texto);
            // A number that has no report gives false.
            Assert.False(imobile.leer_Z_numero(ref numero, ref texto, new[] { "0099" }));

            texto = "";
            Assert.True(imobile.leer_Z_fecha(ref texto, new[] { "121226" }));
            // Read by date, the report's lines come joined with no space, so 0041 and VENTAS run
            // together, unlike the same report read by number.
            Assert.Equal("REPORTE Z 0041VENTAS 1520.00", texto);
            Assert.False(imobile.leer_Z_fecha(ref texto, new[] { "010101" }));
        }

        [Fact]
        public void Diagnostico()
        {
            String[] diagnostico = null;

            Assert.True(imobile.obtener_diagnostico(ref diagnostico));
            Assert.Equal(6, diagnostico.Length);
            Assert.Equal("OK", diagnostico[0]);
            // The sixth value matches the three networks that the scan lists in WifiTests.
            Assert.Equal("3", diagnostico[5]);
        }
    }
}
