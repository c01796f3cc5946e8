using System;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace ImobileClasses
{
    /// <summary>
    /// Hardware model, country and firmware version reported by the device. All strings start empty
    /// rather than null.
    /// </summary>
    public class tImobileStatusSV
    {
        private String sModeloHW = ""; /**< Modelo de hardware del Imobile */
        private String sPais = ""; /**< Descripcion Pais del Imobile */
        private String sVersionFw = ""; /**< Descripcion Version del Imobile */
        /// <summary>
        /// Starts at 3, so a fresh instance already selects that model index before any value is
        /// read from the device.
        /// </summary>
        private Int32 iModelo = 3; /**< Indice del modelo del Imobile */

        public tImobileStatusSV()
        { }

        public String ModeloHw
        {
            get { return sModeloHW; }
            set { sModeloHW = value; }
        }

        public String Pais
        {
            get { return sPais; }
            set { sPais = value; }
        }

        public String VersionFw
        {
            get { return sVersionFw; }
            set { sVersionFw = value; }
        }

        public Int32 ModeloIndex
        {
            get { return iModelo; }
            set { iModelo = value; }
        }
    }

    /// <summary>
    /// Identity, server and mobile data settings of one device. Every string field starts empty,
    /// not null, so callers can compare or concatenate without null checks.
    /// </summary>
    public class tImobileInfo
    {
        private String sMac = ""; /**< Direccion MAC del Imobile */
        private String sImei = ""; /**< IMEI de la tarjeta 3G del Imobile */
        private String sSerialImo = ""; /**< Serial del Imobile */
        private String sSerialPrtr = ""; /**< Serial de la Impresora de Comprobantes del Imobile */
        private String sRif = ""; /**< Rif de la maquina fiscal del Imobile */
        private String sHostiTax = ""; /**< IP del Servidor de iTax */
        private String sHostFabrica = ""; /**< IP del Servidor de Fabrica */
        private String sServicioItax = ""; /**< Puerto de Servicio iTax */
        private String sServicioFwUp = ""; /**< Puerto de Servicio FwUp */
        /// <summary>
        /// RSAParameters is a struct, so LlavePublica hands out and stores copies; changing a field
        /// on the returned value does not change the value held here.
        /// </summary>
        private RSAParameters RsaPuKey = new RSAParameters(); /**< Llave Publica del Imobile */
        /// <summary>
        /// Text form of the public key, kept separately from LlavePublica; setting one does not
        /// update the other.
        /// </summary>
        private String sRsaPublicKey = ""; /**< Llave Publica del Imobile */
        private String sZ = "1";
        private String sTime = "210419"; /**< Hora actual del Imobile */
        private String VersionFW = ""; /**< Version del FW del imobile*/
        private String sApn = ""; /**< Nombre APN para la tarjeta 3G */
        private String sUser = ""; /**< Nombre de usuario para el APN de la tarjeta 3G */
        private String sPassword = ""; /**< Password del usuario para el APN de la tarjeta 3G*/
        private String sSecurity = ""; /**< Tipo de seguridad del APN de la tarjeta 3G */
        private Int32 iModeloImobile = 0; /**< Modelo del Imobile */
        private String sServidorFwUp = ""; /**< Servidor para la actualización de Firmware */
        /// <summary>
        /// Eight slots, all null until assigned; indexes 0 to 7 are valid.
        /// </summary>
        public String[] sEndPoint = new String[8];

        public tImobileInfo()
        { }

        public String IMEI
        {
            get { return sImei; }
            set { sImei = value; }
        }

        public String MAC
        {
            get { return sMac; }
            set { sMac = value; }
        }

        public Int32 ModeloHwImobile
        {
            get { return iModeloImobile; }
            set { iModeloImobile = value; }
        }

        public String Version
        {
            get { return VersionFW; }
            set { VersionFW = value; }
        }

        public String SerialImobile
        {
            get { return sSerialImo; }
            set { sSerialImo = value; }
        }

        public String SerialImpresora
        {
            get { return sSerialPrtr; }
            set { sSerialPrtr = value; }
        }

        public String ID_Fiscal
        {
            get { return sRif; }
            set { sRif = value; }
        }

        public String HostItax
        {
            get { return sHostiTax; }
            set { sHostiTax = value; }
        }

        public String HostFabrica
        {
            get { return sHostFabrica; }
            set { sHostFabrica = value; }
        }

        public String ServicioItax
        {
            get { return sServicioItax; }
            set { sServicioItax = value; }
        }

        public String ServicioFwUp
        {
            get { return sServicioFwUp; }
            set { sServicioFwUp = value; }
        }

        public String ServidorFw
        {
            get { return sServidorFwUp; }
            set { sServidorFwUp = value; }
        }

        public RSAParameters LlavePublica
        {
            get { return RsaPuKey; }
            set { RsaPuKey = value; }
        }

        public String sLlavePublicaRSA
        {
            get { return sRsaPublicKey; }
            set { sRsaPublicKey = value; }
        }

        public String APN
        {
            get { return sApn; }
            set { sApn = value; }
        }

        public String UsuarioAPN
        {
            get { return sUser; }
            set { sUser = value; }
        }

        /// <summary>
        /// RedWifi reads and writes the same field as UsuarioAPN, so setting the Wi-Fi network name
        /// also replaces the APN user name, and the reverse.
        /// </summary>
        public String RedWifi
        {
            get { return sUser; }
            set { sUser = value; }
        }

        public String Password
        {
            get { return sPassword; }
            set { sPassword = value; }
        }

        public String TipoSeguridad
        {
            get { return sSecurity; }
            set { sSecurity = value; }
        }
    }

    /// <summary>
    /// Status snapshot of the device: date and time, Z report counters, last server contacts and
    /// operating mode.
    /// </summary>
    public class tImobileEstado
    {
        private String sFechaImobile = ""; /**< Fecha del Imobile */
        private String sHoraImobile = ""; /**< Hora del Imobile */
        /// <summary>
        /// Both Z counters start at 0, and UltimoZEnv is kept as text while the other two are
        /// integers.
        /// </summary>
        private Int32 iUltimoZ = 0; /**< Numero de Ultima Z */
        private String sUltimoZEnv = ""; /**< Numero de Ultima Z enviada*/
        private Int32 iUltimoZiTax = 0; /**< Numero de Z mas alta reconocida por iTax */
        private String sUltimaConSiTax = ""; /**< Cantidad de Dias desde iTax reconoce una Z */
        private String sUltimaConSFab = ""; /**< Ultima conexion con Fabrica */
        /// <summary>
        /// False until the device reports an update waiting.
        /// </summary>
        private Boolean bPendingUpdate = false; /**< Flag de Actualizacion Pendiente */
        /// <summary>
        /// DateTime fields start at DateTime.MinValue until set, so that value means no time has
        /// been read yet.
        /// </summary>
        private DateTime tTimeImobile; /** Hora del Imobile */
        private DateTime tUltimaConItax; /** Hora de ultima conexion en iTax */
        private DateTime tUltimaConFab; /** Hora de ultima conexion en Fabrica */
        private String sModo = ""; /**< Modo de Operación del Imobile */
        private String sRamClears = ""; /**< Contador Tecnico */
        private String sEstado = ""; /**< Estado del Imobile */

        public tImobileEstado()
        {}

        public String NumIntTec
        {
            get { return sRamClears; }
            set { sRamClears = value; }
        }

        public String FechaImobile
        {
            get { return sFechaImobile; }
            set { sFechaImobile = value; }
        }

        public String HoraImobile
        {
            get { return sHoraImobile; }
            set { sHoraImobile = value; }
        }

        public Int32 UltimoZ
        {
            get { return iUltimoZ; }
            set { iUltimoZ = value; }
        }

        public String UltimoZEnv
        {
            get { return sUltimoZEnv; }
            set { sUltimoZEnv = value; }
        }

        public Int32 UltimoZiTax
        {
            get { return iUltimoZiTax; }
            set { iUltimoZiTax = value; }
        }

        public String UltimaConSiTax
        {
            get { return sUltimaConSiTax; }
            set { sUltimaConSiTax = value; }
        }

        public String UltimaConSFab
        {
            get { return sUltimaConSFab; }
            set { sUltimaConSFab = value; }
        }

        public Boolean PendingUpdate
        {
            get { return bPendingUpdate; }
            set { bPendingUpdate = value; }
        }

        public DateTime TimeImobile
        {
            get { return tTimeImobile; }
            set { tTimeImobile = value; }
        }

        public DateTime UltimaConexionItax
        {
            get { return tUltimaConItax; }
            set { tUltimaConItax = value; }
        }

        public DateTime UltimaConexionFab
        {
            get { return tUltimaConFab; }
            set { tUltimaConFab = value; }
        }

        public String ModoImobile
        {
            get { return sModo; }
            set { sModo = value; }
        }

        public String EstadoImobile
        {
            get { return sEstado; }
            set { sEstado = value; }
        }

    }

    /// <summary>
    /// How the Wi-Fi interface obtains its address.
    /// </summary>
    public enum IP_TYPE
    {
        STATIC, DHCP
    };

    /// <summary>
    /// Wi-Fi address settings to send to the device. The strings start null, not empty, unlike the
    /// other holders, and IPtype defaults to STATIC, the first enum member.
    /// </summary>
    public class tImobileWifiParameters
    {
        private string sIpAddress;      /**< IP Address */
        private string sSubnetMask;      /**< SubnetMask */
        private string sGatewayIP;       /**< Gateway IP */
        private string sDnsServerIP;     /**< DNS Server IP */
        private IP_TYPE sIPtype;         /**< IP type: STATIC or DHCP */
        public string IpAddress { get { return sIpAddress; } set { sIpAddress = value; } } /**< IpAddress Get and Set*/
        public string SubnetMask { get { return sSubnetMask; } set { sSubnetMask = value; } } /**< SubnetMask Get and Set*/
        public string GatewayIP { get { return sGatewayIP; } set { sGatewayIP = value; } } /**< GatewayIP Get and Set*/
        public string DnsServerIP { get { return sDnsServerIP; } set { sDnsServerIP = value; } } /**< DnsServerIP Get and Set*/
        public IP_TYPE IPtype { get { return sIPtype; } set { sIPtype = value; } } /**< IPType Get and Set*/
    }

    /// <summary>
    /// Wi-Fi state read back from the device; every field starts null until filled in.
    /// </summary>
    public class tImobileWifiStatus
    {
        private string sWifiMAC;         /**< Wifi MAC */
        private string sProfileSSID;     /**< SSID of current selected profile */
        private string sSecurityType;    /**< Security Type: WEP, WPA, WPA2 or Open */
        /// <summary>
        /// Signal level is kept as text even though it stands for a number from 0 to 4.
        /// </summary>
        private string sWifiSignal;      /**< Current Signal level 0-4 */
        private string sIpAddress;       /**< IP Address */
        private string sSubnetMask;      /**< SubnetMask */
        private string sGatewayIP;       /**< Gateway IP */
        private string sDnsServerIP;     /**< DNS Server IP */

        public string WifiMAC { get { return sWifiMAC; } set { sWifiMAC = value; } } /**< WifiMAC Get and Set*/
        public string ProfileSSID { get { return sProfileSSID; } set { sProfileSSID = value; } } /**< ProfileSSID Get and Set*/
        public string SecurityType { get { return sSecurityType; } set { sSecurityType = value; } } /**< SecurityType Get and Set*/
        public string WifiSignal { get { return sWifiSignal; } set { sWifiSignal = value; } } /**< WifiSignal Get and Set*/
        public string IpAddress { get { return sIpAddress; } set { sIpAddress = value; } } /**< IpAddress Get and Set*/
        public string SubnetMask { get { return sSubnetMask; } set { sSubnetMask = value; } } /**< SubnetMask Get and Set*/
        public string GatewayIP { get { return sGatewayIP; } set { sGatewayIP = value; } } /**< GatewayIP Get and Set*/
        public string DnsServerIP { get { return sDnsServerIP; } set { sDnsServerIP = value; } } /**< DnsServerIP Get and Set*/

    }

    /// <summary>
    /// Holds the message texts, field length limits and model code tables shared by the forms, and
    /// shows operator dialogs. Every dialog uses MSJ_VERSION_AP as its caption.
    /// </summary>
    public class tMensajes
    {
        /// <summary>
        /// Compared with the model portion of a module serial number.
        /// </summary>
        public const string MODULE_SERIAL_MARK = "Z8A";
        /// <summary>
        /// Serial numbers for the module and the printer are both exactly this many characters.
        /// </summary>
        public const Int32 MT_SERIAL_LENGHT = 13;
        public const Int32 PR_SERIAL_LENGHT = 13;
        /// <summary>
        /// The fiscal ID must be between the minimum and maximum length, inclusive.
        /// </summary>
        public const Int32 ID_FISCAL_MIN_LENGHT = 5;
        public const Int32 ID_FISCAL_MAX_LENGHT = 20;
        public const Int32 DV_LENGHT = 2;
        public const Int32 USER_PLACEF_LENGTH = 64;
        public const Int32 PASSWORD_PLACEF_LENGTH = 64;
        public const Int32 USER_BRANEVIO_LENGTH = 64;
        public const Int32 PASSWORD_BRANEVIO_LENGTH = 64;
        /// <summary>
        /// Model codes accepted for the device; the entry at a given index is meant to be read
        /// together with the entry at the same index in SUPPORTED_MACHINES_NAMES.
        /// </summary>
        public String[] SUPPORTED_MACHINES_SM = { "ZZH", "Z1E", "Z1B", "Z1F", "ZPA", "Z6C", "Z6A", "Z6B", "Z7C", "Z7A", "ZYA" };
        public String[] SUPPORTED_MACHINES_NAMES = { "PP9", "SRP280", "SRP350", "SRP812", "HSP7000", "TD1140", "TD1125", "TD1125", "DT-230", "CYTAVIA80", "CYTAVIA112" };
        private ToolStripStatusLabel[] stLabels = new ToolStripStatusLabel[2];
        public const String ERROR_PORT_OPEN = "Error Abriendo Puerto ";
        public const String ERROR_PORT_NONE = "No hay Puertos Disponibles";
        public const String ERROR_PORT_CLOSE = "Error Cerrando Puerto ";
        public const String ERROR_PORT_IMOBILE = "Error Respuesta Imobile ";
        public const String ERROR_PORT_TIMEOUT = "Error de TimeOut ";
        public const String ERROR_PUERTO_CERRADO = "Error Puerto de Comunicación";
        public const String ERROR_CMD_INV = "Error Comando Invalido";
        public const String ERROR_CMD_CRC = "Error de CRC";
        public const String ERROR_CMD_ARGS = "Error en Campos Enviados";
        public const String ERROR_CMD_LENGTH = "Error en Envio de Comando";
        public const String ERROR_SIN_RESPUESTA = "Error, no se obtuvo respuesta";
        public const String ERROR_CODIGO_CONFIRM = "Error en código de Confirmacion";
        public const String ERROR_ARG_LEN = "Error en longitud del campo";
        public const String ERROR_ARG_TYPE = "Error caracteres invalidos en el campo";
        public const String ERROR_ESTADO = "Error Estado Invalido";
        public const String ERROR_PROCESO_INVALIDO = "Error Proceso Invalido";
        public const String ERROR_PROCESO = "Error en el Proceso";
        public const String ERROR_PROCESO_INTERRUMPIDO = "Error Proceso Interrumpido";
        public const String ERROR_FECHA = "Error sincronizando fecha";
        public const String MSJ_VERSION_AP = "BRANEVIO ImobileSerializer PA";
        public const String MSJ_FILE_OPEN = "Archivo Abierto Correctamente";
        public const String MSJ_SERIALIZACION_EXITOSA = "SERIALIZACIÓN EXITOSA!!!";
        public const String MSJ_CONFIGURACION_EXITOSA = "CONFIGURACION EXITOSA!!!";
        public const String MSJ_CONFIRMACION_PROCESO = "¿Desea Continuar con el proceso?";
        public const String WRN_SELECT_OPT = "Por favor seleccione una opcion";
        public const String WRN_SELECT_PORT = "Configure el puerto de Comunicación con el Puerto PC del Imobile";
        public const String WRN_SELECT_PORT2 = "Por Favor Verifique que el Imobile \n\rse Encuentre Conectado a la PC y Encendido";
        public const String WRN_ADD_USER_DATA = "Por favor llene todos los campos de informacion requeridos";
        NumberFormatInfo ftProvider = new NumberFormatInfo();

        public tMensajes()
        { }

        /// <summary>
        /// Keeps the caller's array itself rather than a copy, so later changes to its entries are
        /// seen here.
        /// </summary>
        public tMensajes(ToolStripStatusLabel[] stStatus)
        {
            stLabels = stStatus;
        }

        /// <summary>
        /// Modal dialog with an OK button and the information icon; it blocks the calling thread
        /// until the operator closes it.
        /// </summary>
        public void MostrarMensaje(string sBuffer)
        {
            MessageBox.Show(sBuffer, MSJ_VERSION_AP, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes a status code to one of the status bar labels as uppercase hexadecimal, for
        /// example 255 shows as "FF" and 10 as "A". iTipo indexes the label array, so it must be a
        /// valid index of the array passed to the constructor; any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void EscribirEstado(int iEstado, int iTipo)
        {
            // With the parameterless constructor the array holds two null entries, so this line
            // throws NullReferenceException unless the labels were supplied through the other
            // constructor.
            stLabels[iTipo].Text = iEstado.ToString("X");

        }

        /// <summary>
        /// Same as MostrarMensaje but with the error icon.
        /// </summary>
        public void MostrarError(string sBuffer)
        {
            MessageBox.Show(sBuffer, MSJ_VERSION_AP, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same as MostrarMensaje but with the warning icon.
        /// </summary>
        public void MostrarAdvertencia(string sBuffer)
        {
            MessageBox.Show(sBuffer, MSJ_VERSION_AP, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
