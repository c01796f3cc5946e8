/*
 * Tests the Wi-Fi calls: scanning, saving a network profile and reading it back, static and DHCP
 * addressing, the module mode and the user of the web page. Red and Estatica build the inputs.
 * Settings made by one test stay on the shared device for the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ImobileClasses;
using Xunit;

namespace ImobileClasses.Tests
{
    [Collection("Imobile")]
    public class WifiTests
    {
        private readonly tImobileCmd imobile;

        public WifiTests(Dispositivo dispositivo)
        {
            imobile = dispositivo.Imobile;
        }

        /// <summary>
        /// Builds a WPA2 profile with a fixed password, where only the SSID varies.
        /// </summary>
        private static tImobileInfo Red(String sSsid)
        {
            tImobileInfo info = new tImobileInfo();
            info.RedWifi = sSsid;
            info.Password = "clave123";
            info.TipoSeguridad = "WPA2";
            return info;
        }

        /// <summary>
        /// Builds static addressing with every field filled.
        /// </summary>
        private static tImobileWifiParameters Estatica()
        {
            tImobileWifiParameters ip = new tImobileWifiParameters();
            ip.IPtype = IP_TYPE.STATIC;
            ip.IpAddress = "192.0.2.30";
            ip.SubnetMask = "255.255.255.0";
            ip.GatewayIP = "192.0.2.1";
            ip.DnsServerIP = "192.0.2.2";
            return ip;
        }

        [Fact]
        public void ScanListaLasRedesDelDispositivo()
        {
            List<String> redes = new List<String>();

            Assert.True(imobile.obtener_scan_redes_wifi(redes));
            Assert.Equal(3, redes.Count);
            // Each network comes back as one line with its SSID and signal level.
            Assert.Equal("SSID: Casa Perez, nivel de señal: 4", redes[0]);
        }

        [Fact]
        public void ConfigurarRedYLeerla()
        {
            tImobileInfo leido = new tImobileInfo();

            Assert.True(imobile.configurar_red_wifi(Red("MiCasa"), 1));
            Assert.True(imobile.obtener_conf_red_wifi(ref leido));
            Assert.Equal("MiCasa", leido.RedWifi);
            Assert.Equal("clave123", leido.Password);
            Assert.Equal("WPA2", leido.TipoSeguridad);
        }

        [Fact]
        public void ConfigurarRedSinSsidOPerfilMayorQue1Falla()
        {
            // An empty SSID and a profile number above 1 are both refused.
            Assert.False(imobile.configurar_red_wifi(Red(""), 0));
            Assert.False(imobile.configurar_red_wifi(Red("MiCasa"), 2));
        }

        [Fact]
        public void ParametrosIpEstaticosYLuegoDhcp()
        {
            List<String> ip = new List<String>();
            tImobileWifiParameters dhcp = new tImobileWifiParameters();
            dhcp.IPtype = IP_TYPE.DHCP;

            Assert.True(imobile.configurar_parametros_red_wifi(Estatica()));
            Assert.True(imobile.obtener_info_ip_sola(ref ip));
            // The first entry names the addressing type, and the rest are the static values in
            // input order.
            Assert.Equal(new[] { "STATIC", "192.0.2.30", "255.255.255.0", "192.0.2.1", "192.0.2.2" }, ip);

            Assert.True(imobile.configurar_parametros_red_wifi(dhcp));
            Assert.True(imobile.obtener_info_ip_sola(ref ip));
            // Switching to DHCP changes the type; the old static values are not checked.
            Assert.Equal("DHCP", ip[0]);
        }

        [Fact]
        public void InfoWifiEsPerfilesMacEIp()
        {
            List<String> info = new List<String>(), perfiles = new List<String>(), mac = new List<String>(), ip = new List<String>();
            Assert.True(imobile.configurar_red_wifi(Red("Casa Perez"), 0));
            Assert.True(imobile.configurar_parametros_red_wifi(Estatica()));

            Assert.True(imobile.obtener_info_wifi(ref info));
            Assert.True(imobile.obtener_info_wifi_sola(ref perfiles));
            Assert.True(imobile.obtener_info_mac_sola(ref mac));
            Assert.True(imobile.obtener_info_ip_sola(ref ip));

            // The first four entries are SSID, security, profile number and signal level, and the
            // level 4 matches Casa Perez in the scan.
            Assert.Equal(new[] { "Casa Perez", "WPA2", "0", "4" }, perfiles.Take(4));
            Assert.Equal(13, perfiles.Count);
            Assert.Equal(new[] { "00:1A:2B:3C:4D:5E" }, mac);
            // The combined call returns exactly the three separate reads in order: profiles, then
            // MAC, then IP.
            Assert.Equal(perfiles.Concat(mac).Concat(ip), info);
        }

        [Fact]
        public void ModoDelModuloWifi()
        {
            // Both module modes are accepted.
            Assert.True(imobile.configurar_modo_modulo_wifi(true));
            Assert.True(imobile.configurar_modo_modulo_wifi(false));
        }

        [Fact]
        public void UsuarioDeLaPaginaWebGuardadoYReiniciado()
        {
            String usuario = "", clave = "";

            Assert.True(imobile.conf_user_pag_WIFI("tecnico", "s3creta"));
            Assert.True(imobile.leer_user_pag_WIFI(ref usuario, ref clave));
            Assert.Equal("tecnico", usuario);
            Assert.Equal("s3creta", clave);

            Assert.True(imobile.reiniciar_conf_user_pag());
            Assert.True(imobile.leer_user_pag_WIFI(ref usuario, ref clave));
            // Resetting restores the default user admin and password imobile.
            Assert.Equal("admin", usuario);
            Assert.Equal("imobile", clave);
        }

        [Fact]
        public void UsuarioDeLaPaginaWebVacioOLargoFalla()
        {
            Assert.False(imobile.conf_user_pag_WIFI("", "s3creta"));
            // An empty user and a 65-character one are both refused.
            Assert.False(imobile.conf_user_pag_WIFI(new String('u', 65), "s3creta"));
        }
    }
}
