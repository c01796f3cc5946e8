using System;
using System.IO.Ports;
using System.Text;

namespace ImobileClasses
{
    /// <summary>
    /// Base de tCmdManager: es dueña del puerto serial y arma cada trama, STX + campos + ETX. Los
    /// caracteres de control van en el orden de CTRL_CARACTERS2, cuyo índice es el separador que
    /// pasan las tablas de parseo.
    /// </summary>
    public class tCmdCore
    {
        protected const String ACK_STR = "\u0006";
        protected const String NACK_STR = "\u0015";
        private static readonly String[] CTRL_STR = { "\u0002", "\u0003", ACK_STR, NACK_STR, "\u0005", "\u0004", "|", "\n" };
        private const char STX = '\u0002';
        private const char ETX = '\u0003';
        /// <summary>
        /// El Imobile puede tardar hasta 50s en responder un scan de redes (obtener_scan_redes_wifi).
        /// </summary>
        private const int TIMEOUT_LECTURA = 50000;

        private SerialPort spPuerto;
        private StringBuilder sbCampos = new StringBuilder();

        /// <summary>
        /// Abre el puerto: 8 bits de datos, sin paridad, 1 bit de parada. Un puerto que no abre lanza
        /// la excepción de SerialPort.
        /// </summary>
        /// <param name="sPuerto">Puerto serial a usar (COM1, COM2, etc...)</param>
        /// <param name="iBauds">Velocidad a ser usada</param>
        public tCmdCore(string sPuerto, int iBauds)
        {
            spPuerto = new SerialPort(sPuerto, iBauds, Parity.None, 8, StopBits.One);
            spPuerto.Encoding = Encoding.UTF8;
            spPuerto.ReadTimeout = TIMEOUT_LECTURA;
            spPuerto.Open();
        }

        /// <summary>
        /// Agrega el código del comando seguido de su separador.
        /// </summary>
        protected void AgregarCampo(bool bSeparador, string sCampo, int iSeparador)
        {
            AgregarCampo(bSeparador, sCampo, sCampo.Length, iSeparador);
            sbCampos.Append(CTRL_STR[iSeparador]);
        }

        /// <summary>
        /// Agrega un campo cortado a iTamano caracteres, precedido del separador cuando bSeparador es
        /// true.
        /// </summary>
        protected void AgregarCampo(bool bSeparador, string sCampo, int iTamano, int iSeparador)
        {
            if (bSeparador) sbCampos.Append(CTRL_STR[iSeparador]);
            sbCampos.Append(sCampo.Length > iTamano ? sCampo.Substring(0, iTamano) : sCampo);
        }

        /// <summary>
        /// Descarta lo que quede por leer en el puerto y envía STX + campos + ETX. Los campos se
        /// vacían pase lo que pase; false cuando no se puede escribir en el puerto.
        /// </summary>
        protected bool enviar()
        {
            String sTrama = STX + sbCampos.ToString() + ETX;
            sbCampos.Length = 0;
            try
            {
                spPuerto.DiscardInBuffer();
                spPuerto.Write(sTrama);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lee una respuesta: el texto entre STX y ETX; null si no llega dentro del timeout.
        /// </summary>
        protected String leer()
        {
            System.IO.MemoryStream msTrama = new System.IO.MemoryStream();
            try
            {
                while (spPuerto.ReadByte() != STX) ;
                for (int b = spPuerto.ReadByte(); b != ETX; b = spPuerto.ReadByte())
                    msTrama.WriteByte((byte)b);
            }
            catch (TimeoutException)
            {
                return null;
            }
            return Encoding.UTF8.GetString(msTrama.ToArray());
        }

        /// <summary>
        /// Envía s sin trama: ACK pide la siguiente parte, EOT la detiene.
        /// </summary>
        protected bool send_char(String s)
        {
            try
            {
                spPuerto.Write(s);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Cierra el puerto.
        /// </summary>
        public void cerrar()
        {
            spPuerto.Close();
        }
    }
}
