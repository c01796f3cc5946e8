/*
 * Implements the main window's actions on the Imobile over a serial port. Connect creates a
 * tImobileCmd and keeps it in imobile only if the device answers a status request. Every other
 * button first checks that connection with Conectado. It then runs its device call through
 * Ejecutar, which reports failures and exceptions through tMensajes and returns whether the call
 * succeeded. The port is released whenever the user reconnects or the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using ImobileClasses;

namespace ve_wifi_lite
{
    /// <summary>
    /// Ventana principal de WIFI Lite: elige el puerto del Imobile y configura su Wi-Fi a través
    /// de tImobileCmd. Todo resultado se muestra con tMensajes.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Serial speed passed with the chosen port name to every tImobileCmd this form creates.
        /// </summary>
        private const int BAUDIOS = 9600;

        /// <summary>
        /// Null means no device is connected; only btnConectar_Click sets it, and cerrar_puerto
        /// clears it.
        /// </summary>
        private tImobileCmd imobile = null;
        private tMensajes tMsg = new tMensajes();

        public Form1()
        {
            InitializeComponent();
            cmbPuerto.Items.AddRange(SerialPort.GetPortNames());
            // An empty port list is reported in the device label instead of a dialog.
            if (cmbPuerto.Items.Count == 0) lblEquipo.Text = tMensajes.ERROR_PORT_NONE;
            cmbPerfil.SelectedIndex = 0;
            // Index 0 of cmbPerfil is "0" and index 3 of cmbSeguridad is "WPA2", per the
            // designer's item lists.
            cmbSeguridad.SelectedIndex = 3;
        }

        private bool Conectado()
        {
            // Warns the user as a side effect, so callers just return when this is false.
            if (imobile == null) tMsg.MostrarAdvertencia(tMensajes.WRN_SELECT_PORT);
            return imobile != null;
        }

        /// <summary>
        /// Ejecuta un trabajo del Imobile: ERROR_PROCESO cuando falla, el mensaje de la excepción
        /// cuando lanza y, si bExito, MSJ_CONFIGURACION_EXITOSA cuando termina bien.
        /// </summary>
        private bool Ejecutar(Func<bool> trabajo, bool bExito)
        {
            try
            {
                // A false result and a thrown exception both end with false, so callers update the
                // UI only on a true return.
                if (!trabajo())
                {
                    tMsg.MostrarError(tMensajes.ERROR_PROCESO);
                    return false;
                }
                if (bExito) tMsg.MostrarMensaje(tMensajes.MSJ_CONFIGURACION_EXITOSA);
                return true;
            }
            catch (Exception e)
            {
                tMsg.MostrarError(e.Message);
                return false;
            }
        }

        private void cerrar_puerto()
        {
            // Can be called repeatedly; it always leaves imobile null.
            if (imobile != null) imobile.cerrar();
            imobile = null;
        }

        private void btnConectar_Click(object sender, EventArgs e)
        {
            tImobileStatusSV tSv = new tImobileStatusSV();
            String sPuerto = cmbPuerto.Text;

            if (sPuerto.Length == 0)
            {
                tMsg.MostrarAdvertencia(tMensajes.WRN_SELECT_PORT);
                return;
            }
            // Releases any previous connection before opening another, so switching ports does not
            // leave the old one open.
            cerrar_puerto();
            lblEquipo.Text = "";
            try
            {
                imobile = new tImobileCmd(sPuerto, BAUDIOS);
            }
            catch (Exception)
            {
                // The constructor threw, so no assignment happened and imobile is still null from
                // cerrar_puerto.
                tMsg.MostrarError(tMensajes.ERROR_PORT_OPEN + sPuerto);
                return;
            }
            try
            {
                // status_sv fills tSv by reference; a true result is the only path that keeps the
                // connection open.
                if (imobile.status_sv(ref tSv))
                {
                    lblEquipo.Text = "Modelo: " + tSv.ModeloHw + "   País: " + tSv.Pais + "   Firmware: " + tSv.VersionFw;
                    return;
                }
                tMsg.MostrarAdvertencia(tMensajes.WRN_SELECT_PORT2);
            }
            catch (Exception ex)
            {
                tMsg.MostrarError(ex.Message);
            }
            // Reached after a false status reply or an exception, so a port that does not answer
            // is never kept.
            cerrar_puerto();
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            List<String> lRedes = new List<String>();

            if (!Conectado()) return;
            // Cleared before the scan so a failed scan leaves the list empty rather than stale.
            lstRedes.Items.Clear();
            if (Ejecutar(() => imobile.obtener_scan_redes_wifi(lRedes), false))
                lstRedes.Items.AddRange(lRedes.ToArray());
        }

        private void btnConfigurarRed_Click(object sender, EventArgs e)
        {
            tImobileInfo tInfo = new tImobileInfo();

            if (!Conectado()) return;
            if (txtSsid.Text.Length == 0)
            {
                tMsg.MostrarAdvertencia(tMensajes.WRN_ADD_USER_DATA);
                return;
            }
            tInfo.RedWifi = txtSsid.Text;
            tInfo.Password = txtClaveRed.Text;
            tInfo.TipoSeguridad = cmbSeguridad.Text;
            // The selected index, 0 or 1, is passed as the profile number.
            Ejecutar(() => imobile.configurar_red_wifi(tInfo, cmbPerfil.SelectedIndex), true);
        }

        private void btnConfigurarIp_Click(object sender, EventArgs e)
        {
            tImobileWifiParameters tIp = new tImobileWifiParameters();

            if (!Conectado()) return;
            // The address fields are sent even when DHCP is chosen.
            tIp.IPtype = rbDhcp.Checked ? IP_TYPE.DHCP : IP_TYPE.STATIC;
            tIp.IpAddress = txtIp.Text;
            tIp.SubnetMask = txtMascara.Text;
            tIp.GatewayIP = txtPuerta.Text;
            tIp.DnsServerIP = txtDns.Text;
            Ejecutar(() => imobile.configurar_parametros_red_wifi(tIp), true);
        }

        private void btnEstadoWifi_Click(object sender, EventArgs e)
        {
            List<String> lDatos = new List<String>();

            if (!Conectado()) return;
            lstEstado.Items.Clear();
            // The indexing below reads up to lDatos[18], so the list must hold at least 19
            // entries.
            if (!Ejecutar(() => imobile.obtener_info_wifi(ref lDatos), false)) return;

            // Perfiles guardados (cuatro campos cada uno, "ND" si no hay), MAC y direccionamiento.
            for (int i = 0; i < 8; i += 4)
            {
                // The loop runs for i = 0 and i = 4, showing two profiles from entries 0–3 and
                // 4–7; entries 8 to 12 are not displayed.
                if (lDatos[i] != "ND")
                    lstEstado.Items.Add("Red: " + lDatos[i] + ", seguridad: " + lDatos[i + 1] + ", perfil: " + lDatos[i + 2] + ", señal: " + lDatos[i + 3]);
            }
            lstEstado.Items.Add("MAC: " + lDatos[13]);
            lstEstado.Items.Add("Direccionamiento: " + lDatos[14]);
            lstEstado.Items.Add("IP: " + lDatos[15] + ", máscara: " + lDatos[16]);
            lstEstado.Items.Add("Puerta de enlace: " + lDatos[17] + ", DNS: " + lDatos[18]);
        }

        private void btnModo_Click(object sender, EventArgs e)
        {
            if (!Conectado()) return;
            // Passes true when "Punto de acceso" is checked and false for "Estación".
            Ejecutar(() => imobile.configurar_modo_modulo_wifi(rbAp.Checked), true);
        }

        private void btnLeerUsuario_Click(object sender, EventArgs e)
        {
            String sUser = "", sPassword = "";

            if (!Conectado()) return;
            // The text boxes change only when the read succeeds.
            if (Ejecutar(() => imobile.leer_user_pag_WIFI(ref sUser, ref sPassword), false))
            {
                txtUsuarioWeb.Text = sUser;
                txtClaveWeb.Text = sPassword;
            }
        }

        private void btnGuardarUsuario_Click(object sender, EventArgs e)
        {
            if (!Conectado()) return;
            Ejecutar(() => imobile.conf_user_pag_WIFI(txtUsuarioWeb.Text, txtClaveWeb.Text), true);
        }

        private void btnReiniciarUsuario_Click(object sender, EventArgs e)
        {
            if (!Conectado()) return;
            Ejecutar(() => imobile.reiniciar_conf_user_pag(), true);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the serial port whether or not a device was connected.
            cerrar_puerto();
        }
    }
}
