/*
 * Builds text commands for a device, sends them, and returns the device's reply as an array of
 * strings; the port name and baud rate go straight to the tCmdCore base class. The constructor
 * fills two lookup tables keyed by command code. CmdParseHandler gives each command its argument
 * count, field widths and separator. RespParseHandler says whether a reply is split on line feeds.
 * Send queues the code with the inherited AgregarCampo, adds the arguments through agregar, calls
 * enviar, and then lets cmd_respuesta read and shape the reply from leer. The shaped reply is kept
 * in sGeneralResp and exposed through Respuesta, and a code that is missing from the command table
 * is never sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ImobileClasses
{
    /// <summary>
    /// Every Send uses the inherited members in a fixed order: fields are queued with AgregarCampo,
    /// sent with enviar, then exactly one reply is read with leer. The two parse tables are written
    /// only in the constructor and are only read after that, so a new command needs a layout in
    /// both init methods before Send can use it.
    /// </summary>
    public class tCmdManager : tCmdCore
    {
        // Códigos de los comandos
        public const string CMD_IM_STATUS_SV = "SV";
        /// <summary>
        /// Codes are compared by exact, case-sensitive string equality. Pairs such as "S" and "s",
        /// "SC" and "sc", or "LRz" and "LRZ" are therefore separate commands, each with its own
        /// table entries.
        /// </summary>
        public const string CMD_IM_SERIALIZAR = "S";
        public const string CMD_IM_CONFIRM_SRLZ = "s";
        public const string CMD_IM_ASOCIACION = "A";
        public const string CMD_IM_DOWNLOAD_SRLZ_CERT = "SC";
        public const string CMD_IM_CONFIRM_SRLZ_CERT = "sc";
        public const string CMD_IM_DOWNLOAD_FP_CERT = "SF";
        public const string CMD_IM_CONFIRM_FP_CERT = "sf";
        public const string CMD_IM_CONFIG_CREDENCIAL = "SX";
        public const string CMD_IM_CONFIRM_CONFIG_CREDENCIAL = "sx";
        public const string CMD_IM_ENDPOINT_CONFIG = "E";
        public const string CMD_IM_LEER_LLAVE_PF = "K";
        public const string CMD_IM_LEER_LLAVE_PF_CONFIRM = "k";
        public const string CMD_IM_CONFIRM_ASOC = "a";
        public const string CMD_IM_BAJA_TEMP = "B";
        public const string CMD_IM_CONFIRM_BAJA = "b";
        public const string CMD_IM_PROG_COM_PC = "CP";
        public const string CMD_IM_PROG_COM_PRINTER = "Cp";
        public const string CMD_IM_PROG_GPRS = "Cg";
        public const string CMD_IM_PROG_WIFI = "CW";
        public const string CMD_IM_SET_WIFI_INI = "Cw0";
        public const string CMD_IM_SET_WIFI_SELECT = "Cw1";
        public const string CMD_IM_PROG_IP_PARAM = "Cwd";
        /// <summary>
        /// "Cwd1" and "Cwd0" (CMD_IM_PROG_IP_ESTATICA_ETH) both begin with "Cwd". Because the
        /// lookup is an exact match, each of the three codes keeps its own layout.
        /// </summary>
        public const string CMD_IM_PROG_IP_PARAM_DHCP = "Cwd1";
        public const string CMD_IM_CAMBIAR_MAC_WIFI = "Cwm";
        public const string CMD_IM_CAMBIAR_MODO_MODULO_WIFI = "Cwo";
        public const string CMD_IM_PROG_USUARIO_PAG_WIFI = "Cwa";
        public const string CMD_IM_PROG_RESET_USUARIO_PAG_WIFI = "CwR";
        public const string CMD_IM_PROG_FECHA = "Cf";
        public const string CMD_IM_PROG_UPLOAD = "Cu";
        public const string CMD_IM_FW_UPDATE = "F";
        public const string CMD_IM_PROG_ITAX_URL = "US";
        public const string CMD_IM_PROG_FIRW_URL = "UF";
        public const string CMD_IM_LECTURA_CERTIF = "Lc";
        public const string CMD_IM_LECTURA_FECHA = "LF";
        public const string CMD_IM_LECTURA_CONFIG_UPLOAD = "Lu";
        public const string CMD_IM_LECTURA_REDES_DISPO = "LwB";
        public const string CMD_IM_LECTURA_CONFIG = "LC";
        public const string CMD_IM_LECTURA_ESTADO = "LS";
        public const string CMD_IM_LECTURA_ERRORES = "LE";
        public const string CMD_IM_LECTURA_CNF_PUERTOS = "LP";
        public const string CMD_IM_LECTURA_CNF_WIFI = "Lw";
        public const string CMD_IM_LECTURA_CNF_WIFI_MAC = "Lwm";
        /// <summary>
        /// Holds the same string as CMD_IM_PROG_LECTURA_CONF_IP_ETH, so both names reach the single
        /// "Lwi" key registered through this constant. Adding the other name to the same dictionary
        /// as well would make Dictionary.Add throw ArgumentException.
        /// </summary>
        public const string CMD_IM_LECTURA_CNF_WIFI_IP = "Lwi";
        public const string CMD_IM_LECTURA_CNF_WIFI_PROP = "Lwp";
        public const string CMD_IM_LECTURA_CNF_USER_WEB_WIFI = "Lwa";
        public const string CMD_IM_LECTURA_CNF_GPRS = "LG";
        public const string CMD_IM_LECTURA_LAST_Z = "LZ";
        public const string CMD_IM_LECTURA_Z_FECHA = "LRz";
        public const string CMD_IM_LECTURA_Z_NUM = "LRZ";
        public const string CMD_IM_LECTURA_ERRORES_FECHA = "Le";
        public const string CMD_IM_SOLICITAR_CODIGO_DESBLOQ = "D";
        public const string CMD_IM_ENVIAR_CODIGO_DESBLOQ = "d";
        public const string CMD_IM_CONFIGURAR_FLAGS = "CO";
        public const string CMD_IM_LEER_FLAGS = "LO";
        public const string CMD_IM_CONFIGURAR_Z_FECHA = "CZ";
        public const string CMD_IM_CONFIGURAR_PROXY = "CX";
        public const string CMD_IM_LECTURA_CONF_PROXY = "LX";
        /// <summary>
        /// Same string as CMD_IM_PROG_LECTURA_CONF_PROXY_ETH, so Send called with either constant
        /// uses the "Lx" layouts registered under that other name.
        /// </summary>
        public const string CMD_IM_LEER_CREDENCIALES = "Lx";
        public const string CMD_IM_DIAGNOSTICO = "Si";
        public const string CMD_IM_PROG_PROXY_ETH = "CxH";
        public const string CMD_IM_PROG_PROXY_ETH_DESHABILITAR = "CxD";
        public const string CMD_IM_PROG_IP_ESTATICA_ETH = "Cwd0";
        public const string CMD_IM_PROG_LECTURA_CONF_PROXY_ETH = "Lx";
        public const string CMD_IM_PROG_LECTURA_CONF_IP_ETH = "Lwi";

        private const int VERSION_FW = 8;
        /// <summary>
        /// Width used four times in the CMD_ASOCIACION command layout and twice in the
        /// CMD_LECTURA_CONFIG reply layout.
        /// </summary>
        private const int MAX_LINEA_SIZE = 120;
        private const int MAX_LINEAS = 10;
        /// <summary>
        /// Width used by the CMD_SERIALIZAR reply and by the CMD_ASOCIACION, CMD_BAJA_TEMP,
        /// CMD_LECTURA_CONFIG and CMD_LECTURA_ESTADO layouts. It is also the MAX_SIZE of the two
        /// date-range command layouts, whose fields add up to 6 + 6 = 12.
        /// </summary>
        private const int IM_SERIAL_MAX_SIZE = 12;
        /// <summary>
        /// Besides being a field width, this value is passed as nArgs for the CMD_ASOCIACION
        /// command and the CMD_LECTURA_ERRORES reply, and both of their width arrays hold exactly
        /// 11 entries. Changing it changes those argument counts too, and agregar would then index
        /// past the width array or stop early.
        /// </summary>
        private const int RIF_MAX_SIZE = 11;
        private const int PRT_SERIAL_MAX_SIZE = 10;
        private const int AGNO_SIZE = 4;
        private const int MES_SIZE = 2;
        private const int DIA_SIZE = 2;
        /// <summary>
        /// Width of the single field sent by the three confirmation commands and by
        /// CMD_ENVIAR_CODIGO_DESBLOQ.
        /// </summary>
        private const int CONFIRM_CODE_SIZE = 9;

        /// <summary>
        /// Estructura privada usada que contiene los parámetros nuestros a guardar
        /// </summary>
        private struct tParserInfo
        {
            /// <summary>
            /// Parámetro MAX_SIZE ( este valor es usado para control )
            /// </summary>
            public int MAX_SIZE;
            /// <summary>
            /// Cantidad de argumentos ( este valor es usado para control )
            /// </summary>
            public int nArgs;
            /// <summary>
            /// Arreglo de enteros, indicando tamaño de cada arreglo ( este valor es usado para control )
            /// </summary>
            public int[] iArgSize;
            /// <summary>
            /// Tipo de separador de caracteres ( este valor es usado para control )
            /// </summary>
            public int iSeparador;


            /// <summary>
            /// Constructor del objeto tParserInfo, el cual inicializa un tipo y separador default
            /// </summary>
            /// <param name="MAX_SIZE">Parámetro MAX_SIZE ( este valor es usado para control )</param>
            /// <param name="nArgs">Cantidad de argumentos ( este valor es usado para control )</param>
            /// <param name="iArgSize">Arreglo de enteros, indicando tamaño de cada arreglo ( este valor es usado para control )</param>
            public tParserInfo(int MAX_SIZE, int nArgs, int[] iArgSize)
            {
                // A struct constructor must assign every field before it returns, so this overload
                // sets iSeparador itself to the SEPARADOR code, which is 6 by declaration order in
                // CTRL_CARACTERS2.
                this.nArgs = nArgs;
                this.MAX_SIZE = MAX_SIZE;
                this.iArgSize = iArgSize;
                this.iSeparador = (int)CTRL_CARACTERS2.SEPARADOR;

            }

            /// <summary>
            /// Constructor del objeto tParserInfo
            /// </summary>
            /// <param name="MAX_SIZE">Parámetro MAX_SIZE ( este valor es usado para control )</param>
            /// <param name="nArgs">Cantidad de argumentos ( este valor es usado para control )</param>
            /// <param name="iArgSize">Arreglo de enteros, indicando tamaño de cada arreglo ( este valor es usado para control )</param>
            /// <param name="SeparadorType">Tipo de separador de caracteres ( este valor es usado para control )</param>
            public tParserInfo(int MAX_SIZE, int nArgs, int[] iArgSize,int SeparadorType)
            {
                // Used for the layouts whose fields are delimited by LF, and once with SEPARADOR
                // passed explicitly.
                this.nArgs = nArgs;
                this.MAX_SIZE = MAX_SIZE;
                this.iArgSize = iArgSize;
                this.iSeparador = SeparadorType;

            }

        };

        private string[] sArgs;


        /// <summary>
        /// Retorno: Variable que almacena el valor de retorno
        /// </summary>
        public Int16 Retorno { get { return iRetorno; } }
        /// <summary>
        /// Respuesta: Arreglo de respuestas de la envío del comando
        /// </summary>
        public string[] Respuesta { get { return sGeneralResp; } }

        /// <summary>
        /// Diccionarios de manejadores y de información de parseo de comandos y respuestas
        /// </summary>
        Dictionary<string,Func<string, string[], string[]>> CmdHandler = new Dictionary<string, Func<string, string[], string[]>>();
        Dictionary<string,Func<string, string[]>> RespHandler = new Dictionary<string, Func<string, string[]>>();
        /// <summary>
        /// Both parse dictionaries store tParserInfo values boxed as object. Each Add therefore
        /// keeps a copy of the array slot as it is at that moment, and Send and cmd_respuesta cast
        /// the value back. A value of any other type under a key would throw InvalidCastException
        /// at that cast.
        /// </summary>
        Dictionary<string,object> CmdParseHandler = new Dictionary<string,object>();
        Dictionary<string, object> RespParseHandler = new Dictionary<string, object>();

        /// <summary>
        /// Indexed by PROG_INDEX and sized by its final member num_comandos. A slot that is never
        /// assigned keeps the struct default: nArgs 0, MAX_SIZE 0, iArgSize null and iSeparador 0.
        /// </summary>
        tParserInfo[] ParserInfox = new tParserInfo[(int)PROG_INDEX.num_comandos];
        /// <summary>
        /// Response layouts, indexed the same way. cmd_respuesta decides how to shape a reply from
        /// nArgs alone.
        /// </summary>
        tParserInfo[] RespParserInfox = new tParserInfo[(int)PROG_INDEX.num_comandos];

        /// <summary>
        /// Constructor de la clase, asocia el puerto y la baudrera correspondiente.
        /// </summary>
        /// <param name="sPuerto">Puerto serial a usar (COM1, COM2, etc...)</param>
        /// <param name="iBauds">Velocidad a ser usada</param>
        public tCmdManager(string sPuerto, int iBauds)
            : base(sPuerto, iBauds)
        {
            //inicializar los comandos
            cmdParseHandlerInit();
            // Both tables must exist before the first Send. Running either init a second time
            // would call Dictionary.Add with keys already present and throw ArgumentException.
            cmd_resp_parser_init();
        }

        /// <summary>
        /// Sets the command slots of ParserInfox, then registers a copy of each under its code in
        /// CmdParseHandler. A slot must be filled before its Add, because a change made to the
        /// array later never reaches the stored copy.
        /// </summary>
        private void cmdParseHandlerInit()
        {
            // The range covers the slots from CMD_CONFIRM_SRLZ to CMD_CONFIRM_BAJA, which today
            // are three adjacent PROG_INDEX members: CMD_CONFIRM_SRLZ, CMD_CONFIRM_ASOC and
            // CMD_CONFIRM_BAJA. Inserting an enum member between them would also give that member
            // this one-field layout.
            for (int i = (int)PROG_INDEX.CMD_CONFIRM_SRLZ; i <= (int)PROG_INDEX.CMD_CONFIRM_BAJA; i++)
            {
                // One field of CONFIRM_CODE_SIZE characters.
                ParserInfox[i] = new tParserInfo(CONFIRM_CODE_SIZE, 1, new int[] { CONFIRM_CODE_SIZE });
            }
            // One field of width 10.
            ParserInfox[(int)PROG_INDEX.CMD_SERIALIZAR] = new tParserInfo(10, 1, new int[] { 10 });
            // Three fields of 12, 10 and 11 characters: IM_SERIAL_MAX_SIZE, PRT_SERIAL_MAX_SIZE and
            // RIF_MAX_SIZE.
            ParserInfox[(int)PROG_INDEX.CMD_BAJA_TEMP] = new tParserInfo(31, 3, new int[] { IM_SERIAL_MAX_SIZE, PRT_SERIAL_MAX_SIZE, RIF_MAX_SIZE });
            // With nArgs 0, Send never calls agregar, so the command goes out as its code alone.
            // The width array, whether one slot or null as in later lines, is never indexed.
            ParserInfox[(int)PROG_INDEX.CMD_FW_UPDATE] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ESTADO] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONFIG] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_STATUS_SV] = new tParserInfo(0, 0, new int[1]);

           
            // Two one-wide fields, 1 + 1 = 2. The same layout is used for the printer port at the
            // next line and for CMD_CONFIG_FLAGS.
            ParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PC] = new tParserInfo(2, 2, new int[] { 1, 1 });
            ParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PRINTER] = new tParserInfo(2, 2,  new int[] { 1, 1 });

            // The 11 widths, in order: 12, 10, 11, four of 120, 40, 40, 32 and 5. The field count
            // 11 comes from RIF_MAX_SIZE, not from a separate literal.
            ParserInfox[(int)PROG_INDEX.CMD_ASOCIACION] = new tParserInfo(600, 
                RIF_MAX_SIZE,
                new int[] {IM_SERIAL_MAX_SIZE,
                PRT_SERIAL_MAX_SIZE,
                RIF_MAX_SIZE,
                MAX_LINEA_SIZE,
                MAX_LINEA_SIZE,
                MAX_LINEA_SIZE,
                MAX_LINEA_SIZE,
                40,
                40,
                32,
                5});
            // Two fields of width 6; their sum, 12, is the MAX_SIZE given through
            // IM_SERIAL_MAX_SIZE. CMD_CONF_UPLOAD uses the same layout.
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES_FECHA] = new tParserInfo(IM_SERIAL_MAX_SIZE, 2, new int[] { 6, 6 });
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CNF_PUERTOS] = new tParserInfo(0, 0, null);
            ParserInfox[(int)PROG_INDEX.CMD_CONF_UPLOAD] = new tParserInfo(IM_SERIAL_MAX_SIZE, 2, new int[] { 6, 6 });
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONF_UPLOAD] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_FECHA] = new tParserInfo(0, 0, new int[1]);
            // A single field of width 255. The same layout is used for the firmware URL and the
            // other URL command at the next line.
            ParserInfox[(int)PROG_INDEX.CMD_PROG_URL_FRIW] = new tParserInfo(0, 1, new int[] { 255 });
            ParserInfox[(int)PROG_INDEX.CMD_PROG_URL_ITAX] = new tParserInfo(0, 1, new int[] { 255 });

            // 40 + 40 + 16 = 96, plus 2 separators between three fields, gives 98. The
            // CMD_LECTURA_GPRS reply layout repeats these widths.
            ParserInfox[(int)PROG_INDEX.CMD_PROG_GPRS] = new tParserInfo(98,
                3,
                new int[] { 40,
                40,
                16});
            // These fields are delimited by CTRL_CARACTERS2.LF instead of SEPARADOR.
            // 1 + 32 + 32 + 5 = 70.
            ParserInfox[(int)PROG_INDEX.CMD_PROG_WIFI] = new tParserInfo(70,
                    4,
                    new int[] { 1, 32, 32, 5 }, (int)CTRL_CARACTERS2.LF);
            // Five fields: 1 + 4 × 15 = 61. The CMD_LECTURA_WIFI_IP reply layout has the same
            // shape.
            ParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM] = new tParserInfo(61,
                                                                           5, new int[] { 1, 15, 15, 15, 15 });
            ParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM_DHCP] = new tParserInfo(0, 0, null);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_REDES_DISPO] = new tParserInfo(0, 0, null);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_GPRS] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_PROP] = new tParserInfo(0, 0, null);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_MAC] = new tParserInfo(0, 0, null);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_IP] = new tParserInfo(0, 0, null);
            // One four-wide field here, and one six-wide field for the date-based variant on the
            // next line.
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_NUM] = new tParserInfo(4, 1, new int[] { 4 });
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_FECHA] = new tParserInfo(6, 1, new int[] { 6 });
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_LAST_Z] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_DIAGNOSTICO] = new tParserInfo(0, 0, new int[1]);
            // Three fields: 10 + 10 + 11 = 31, matching MAX_SIZE.
            ParserInfox[(int)PROG_INDEX.CMD_SOLICITAR_CODIGO_DESBLOQ] = new tParserInfo(31, 3, new int[] { 10, 10, RIF_MAX_SIZE });
            ParserInfox[(int)PROG_INDEX.CMD_ENVIAR_CODIGO_DESBLOQ] = new tParserInfo(CONFIRM_CODE_SIZE, 1, new int[] { CONFIRM_CODE_SIZE });
            ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH] = new tParserInfo(10,
                                                                        4,
                                                                        new int[] { 40, 
                                                                        40, 
                                                                        40, 
                                                                        40});
            // Same count and widths as the enabling command above. agregar stops when sBuff runs
            // out, so fewer than four values may be passed.
            ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH_DESHABILITAR] = new tParserInfo(10, 4, new int[] { 40, 40, 40, 40 });
            ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_IP_ESTATICA_ETH] = new tParserInfo(10, 3, new int[]{40,
                                                                                        40, 
                                                                                        40});
            ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_PROXY_ETH] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_IP_ETH] = new tParserInfo(0, 0, new int[1]);
            ParserInfox[(int)PROG_INDEX.CMD_LECTURA_FLAGS] = new tParserInfo(0, 0, new int[1]);
            // Two one-wide fields, 1 + 1 = 2.
            ParserInfox[(int)PROG_INDEX.CMD_CONFIG_FLAGS] = new tParserInfo(2, 2, new int[] { 1, 1 });
            // 1 + 40 × 4 = 161, plus 4 separators between 5 fields, gives 165.
            ParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_PROXY] = new tParserInfo(165, 5, new int[] { 1, 40, 40, 40, 40 });
            // One one-character field, delimited by LF.
            ParserInfox[(int)PROG_INDEX.CMD_CAMBIAR_MODO] = new tParserInfo(1,
                    1,
                    new int[] { 1 }, (int)CTRL_CARACTERS2.LF);
            // nArgs is 0, so no argument fields are added and the explicit SEPARADOR never reaches
            // AgregarCampo.
            ParserInfox[(int)PROG_INDEX.CMD_RESET_USUARIO_PWW] = new tParserInfo(0, 0, new int[1], (int)CTRL_CARACTERS2.SEPARADOR);	
	        // Two 64-character fields, 64 + 64 = 128, delimited by LF.
	        ParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_USUARIO_PWW] = new tParserInfo(128, 
                                                                            2, 
                                                                            new int[] { 64, 64 }, (int)CTRL_CARACTERS2.LF);

            // From here each command code is registered once. Dictionary.Add throws
            // ArgumentException on a repeated key, so two constants with the same string cannot
            // both be added.
            CmdParseHandler.Add(CMD_IM_CAMBIAR_MODO_MODULO_WIFI, ParserInfox[(int)PROG_INDEX.CMD_CAMBIAR_MODO]);
	        CmdParseHandler.Add(CMD_IM_PROG_RESET_USUARIO_PAG_WIFI,	ParserInfox[(int)PROG_INDEX.CMD_RESET_USUARIO_PWW]);
		    CmdParseHandler.Add(CMD_IM_PROG_USUARIO_PAG_WIFI, ParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_USUARIO_PWW]);
            CmdParseHandler.Add(CMD_IM_PROG_UPLOAD, ParserInfox[(int)PROG_INDEX.CMD_CONF_UPLOAD]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CONFIG_UPLOAD, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONF_UPLOAD]);
            CmdParseHandler.Add(CMD_IM_LECTURA_FECHA, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_FECHA]);

            CmdParseHandler.Add(CMD_IM_ASOCIACION, ParserInfox[(int)PROG_INDEX.CMD_ASOCIACION]);
            CmdParseHandler.Add(CMD_IM_PROG_COM_PC, ParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PC]);
            CmdParseHandler.Add(CMD_IM_PROG_COM_PRINTER, ParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PRINTER]);
            CmdParseHandler.Add(CMD_IM_PROG_FIRW_URL, ParserInfox[(int)PROG_INDEX.CMD_PROG_URL_FRIW]);
            CmdParseHandler.Add(CMD_IM_PROG_ITAX_URL, ParserInfox[(int)PROG_INDEX.CMD_PROG_URL_ITAX]);

            CmdParseHandler.Add(CMD_IM_PROG_GPRS, ParserInfox[(int)PROG_INDEX.CMD_PROG_GPRS]);
            CmdParseHandler.Add(CMD_IM_PROG_WIFI, ParserInfox[(int)PROG_INDEX.CMD_PROG_WIFI]);
            CmdParseHandler.Add(CMD_IM_PROG_IP_PARAM, ParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM]);
            CmdParseHandler.Add(CMD_IM_PROG_IP_PARAM_DHCP, ParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM_DHCP]);
            CmdParseHandler.Add(CMD_IM_SERIALIZAR, ParserInfox[(int)PROG_INDEX.CMD_SERIALIZAR]);
            CmdParseHandler.Add(CMD_IM_CONFIRM_SRLZ, ParserInfox[(int)PROG_INDEX.CMD_CONFIRM_SRLZ]);
            CmdParseHandler.Add(CMD_IM_CONFIRM_ASOC, ParserInfox[(int)PROG_INDEX.CMD_CONFIRM_ASOC]);
            CmdParseHandler.Add(CMD_IM_CONFIRM_BAJA, ParserInfox[(int)PROG_INDEX.CMD_CONFIRM_BAJA]);
            CmdParseHandler.Add(CMD_IM_BAJA_TEMP, ParserInfox[(int)PROG_INDEX.CMD_BAJA_TEMP]);
            CmdParseHandler.Add(CMD_IM_FW_UPDATE, ParserInfox[(int)PROG_INDEX.CMD_FW_UPDATE]);
            CmdParseHandler.Add(CMD_IM_STATUS_SV, ParserInfox[(int)PROG_INDEX.CMD_STATUS_SV]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CONFIG, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONFIG]);
            CmdParseHandler.Add(CMD_IM_LECTURA_ESTADO, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ESTADO]);
            CmdParseHandler.Add(CMD_IM_LECTURA_ERRORES, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES]);
            CmdParseHandler.Add(CMD_IM_LECTURA_ERRORES_FECHA, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES_FECHA]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_PUERTOS, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_CNF_PUERTOS]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_GPRS, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_GPRS]);
            CmdParseHandler.Add(CMD_IM_LECTURA_REDES_DISPO, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_REDES_DISPO]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_PROP, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_PROP]);
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_MAC, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_MAC]);
            // This "Lwi" entry also serves CMD_IM_PROG_LECTURA_CONF_IP_ETH, which holds the same
            // string and has no Add of its own.
            CmdParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_IP, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_IP]);
            CmdParseHandler.Add(CMD_IM_SOLICITAR_CODIGO_DESBLOQ, ParserInfox[(int)PROG_INDEX.CMD_SOLICITAR_CODIGO_DESBLOQ]);
            CmdParseHandler.Add(CMD_IM_ENVIAR_CODIGO_DESBLOQ, ParserInfox[(int)PROG_INDEX.CMD_ENVIAR_CODIGO_DESBLOQ]);
            CmdParseHandler.Add(CMD_IM_LECTURA_LAST_Z, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_LAST_Z]);
            CmdParseHandler.Add(CMD_IM_LECTURA_Z_FECHA, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_FECHA]);
            CmdParseHandler.Add(CMD_IM_LECTURA_Z_NUM, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_NUM]);
            CmdParseHandler.Add(CMD_IM_DIAGNOSTICO, ParserInfox[(int)PROG_INDEX.CMD_DIAGNOSTICO]);

            // Filled immediately before its Add, because the Add stores a boxed copy. Assigning
            // this slot after the Add would leave the dictionary entry at the struct default.
            ParserInfox[(int)PROG_INDEX.CMD_LEER_USUARIO_PWW] = new tParserInfo(0, 0, new int[1], (int)CTRL_CARACTERS2.LF);
		    CmdParseHandler.Add(CMD_IM_LECTURA_CNF_USER_WEB_WIFI, ParserInfox[(int)PROG_INDEX.CMD_LEER_USUARIO_PWW]);

            CmdParseHandler.Add(CMD_IM_PROG_PROXY_ETH, ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH]);
            CmdParseHandler.Add(CMD_IM_PROG_PROXY_ETH_DESHABILITAR, ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH_DESHABILITAR]);
            CmdParseHandler.Add(CMD_IM_PROG_IP_ESTATICA_ETH, ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_IP_ESTATICA_ETH]);
            // The "Lx" key registered here is also the value of CMD_IM_LEER_CREDENCIALES, so both
            // constants map to this same entry.
            CmdParseHandler.Add(CMD_IM_PROG_LECTURA_CONF_PROXY_ETH, ParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_PROXY_ETH ]);
            CmdParseHandler.Add(CMD_IM_LEER_FLAGS, ParserInfox[(int)PROG_INDEX.CMD_LECTURA_FLAGS]);
            CmdParseHandler.Add(CMD_IM_CONFIGURAR_FLAGS, ParserInfox[(int)PROG_INDEX.CMD_CONFIG_FLAGS]);
            CmdParseHandler.Add(CMD_IM_CONFIGURAR_PROXY, ParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_PROXY]);



        }

        /// <summary>
        /// Starts as 100 null slots. It is replaced by cmd_respuesta's array after every Send whose
        /// enviar succeeds. Respuesta hands out this same array reference, so the last reply stays
        /// visible until such a Send replaces it.
        /// </summary>
        string[] sGeneralResp = new string[100];
        /// <summary>
        /// Starts at 255 and is exposed unchanged through Retorno.
        /// </summary>
        Int16 iRetorno = 255;


        /// <summary>
        /// Builds the response layouts and registers copies in RespParseHandler. For each entry,
        /// cmd_respuesta looks only at whether nArgs is above 1: if so, the reply is split on line
        /// feeds; otherwise it stays whole in slot 0.
        /// </summary>
        private void cmd_resp_parser_init()
        {

            // The three confirmation replies have nArgs 0, so each one comes back whole in slot 0.
            for (int i = (int)PROG_INDEX.CMD_CONFIRM_SRLZ; i <= (int)PROG_INDEX.CMD_CONFIRM_BAJA; i++)
            {
                RespParserInfox[i] = new tParserInfo(0, 0, null);
            }
            RespParserInfox[(int)PROG_INDEX.CMD_CONF_UPLOAD] = new tParserInfo(0, 0, null);
            // Any nArgs above 1 has the same effect, so 10 here only means "split". A reply of two
            // 6-wide lines plus one line feed is 13 long, which is the MAX_SIZE.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONF_UPLOAD] = new tParserInfo(13, 10, new int[] { 6, 6 });
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_FECHA] = new tParserInfo(13, 10, new int[] { 6, 6 });
            RespParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PC] = new tParserInfo(0, 0, null);
	        RespParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PRINTER] = new tParserInfo(0, 0, null);
            // Split into lines; the widths are 9 and 32.
            RespParserInfox[(int)PROG_INDEX.CMD_ASOCIACION] = new tParserInfo(41, 10,
                                                    new int[] { 9, 32 });
            // Five fields, split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_SERIALIZAR] = new tParserInfo(154, 5, 
                                                new int[] { 9, IM_SERIAL_MAX_SIZE, 4, 128, 10 });
            RespParserInfox[(int)PROG_INDEX.CMD_FW_UPDATE] = new tParserInfo(0, 0, null);
	        // Four fields, split on line feeds.
	        RespParserInfox[(int)PROG_INDEX.CMD_STATUS_SV] = new tParserInfo(18, 4,
                                                                new int[] { 2, 4, 2, 6 });
 
	        // Eight fields, split on line feeds; two of them are MAX_LINEA_SIZE wide.
	        RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONFIG] = new tParserInfo(515, 8,
                                                                    new int[] { 4, 
                                                        10, 
                                                        IM_SERIAL_MAX_SIZE,
                                                        10,
                                                        RIF_MAX_SIZE, 
                                                        MAX_LINEA_SIZE, 
                                                        MAX_LINEA_SIZE, 4 });
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ESTADO] = new tParserInfo(256, 8,
                                                                    new int[] { 6, 
                                                                    6, 
                                                                    4, 
                                                                    4, 
                                                                    4, 
                                                                    IM_SERIAL_MAX_SIZE, 
                                                                    IM_SERIAL_MAX_SIZE, 
                                                                    1 });
            // The count of 11 again comes from RIF_MAX_SIZE. The widths are 2 followed by ten
            // fields of 4, and 2 + 10 × 4 = 42, the MAX_SIZE.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES] = new tParserInfo(42, 
                                                                            RIF_MAX_SIZE,
                                                                    new int[] { 2, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 });
            // Two fields, 4 + 9 = 13.
            RespParserInfox[(int)PROG_INDEX.CMD_BAJA_TEMP] = new tParserInfo(13, 2, new int[] { 4, 9 });

            // 21 widths: a 2 followed by twenty 4s. Split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES_FECHA] = new tParserInfo(80,
                                                                            21,
                                                                    new int[] { 2, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 });
            
            // Four fields, 6 + 1 + 1 + 1 = 9.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CNF_PUERTOS] = new tParserInfo(9, 4,
                                                                    new int[] { 6, 1, 1, 1 });
            // nArgs 1, so the nine-wide code comes back whole in slot 0 rather than being split.
            RespParserInfox[(int)PROG_INDEX.CMD_SOLICITAR_CODIGO_DESBLOQ] = new tParserInfo(9, 1,
                                                                            new int[] { 9 });
		        RespParserInfox[(int)PROG_INDEX.CMD_ENVIAR_CODIGO_DESBLOQ] = new tParserInfo(0, 0, null);

            RespParserInfox[(int)PROG_INDEX.CMD_PROG_GPRS] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_PROG_WIFI] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM_DHCP] = new tParserInfo(0, 0, null);
            // nArgs 3, so the reply is split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_REDES_DISPO] = new tParserInfo(67, 
                                                                                        3,
                                                                            new int[] { 65,
                                                                                2});
            
            // 40 + 40 + 16 = 96 plus 2 separators, 98 — the same widths as the CMD_PROG_GPRS
            // command.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_GPRS] = new tParserInfo(98,
                                                                            3,
                                                                            new int[] { 40,
                                                                                40,
                                                                                16 });
            // 40 + 20 + 5 = 65.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI] = new tParserInfo(65, 
                                                                                3,
                                                                                new int[] { 40,
                                                                                20,
                                                                                5 });
            // 40 + 20 + 1 + 3 = 64.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_PROP] = new tParserInfo(64, 
                                                                            4,
                                                                            new int[] { 40,
                                                                                20,
                                                                                1, 3 });
            // nArgs 1, so the 17-wide value is returned whole in slot 0.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_MAC] = new tParserInfo(17, 
                                                                            1,
                                                                            new int[] { 17 });
            // 1 + 4 × 15 = 61, the same layout as the CMD_PROG_IP_PARAM command.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_IP] = new tParserInfo(61,
                                                                            5,
                                                                            new int[] { 1,
                                                                                15, 15, 15, 15 });

            // 4 + 4 + 1000 = 1008. The two Z readings by number and by date below use the same
            // layout, and all three are split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_LAST_Z] = new tParserInfo(1008, 
                                                                            3,
                                                                            new int[] { 4, 
                                                                                4,
                                                                                1000 });
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_NUM] = new tParserInfo(1008,
                                                                    3,
                                                                    new int[] { 4, 4, 1000 });
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_FECHA] = new tParserInfo(1008, 
                                                                            3,
                                                                            new int[] { 4, 
                                                                                4,
                                                                                1000 });
            // Six fields, 2 + 4 + 8 + 4 + 4 + 4 = 26.
            RespParserInfox[(int)PROG_INDEX.CMD_DIAGNOSTICO] = new tParserInfo(26, 
                                                                            6,
                                                                            new int[] { 2, 
                                                                                4,
                                                                                8, 4, 
                                                                                4, 4 });

            RespParserInfox[(int)PROG_INDEX.CMD_CAMBIAR_MODO] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_RESET_USUARIO_PWW] = new tParserInfo(0, 0, null);	
            // nArgs 0, so the one-slot width array has no effect and the reply is kept whole.
            RespParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_USUARIO_PWW] = new tParserInfo(0, 0, new int[1]); 



            RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH_DESHABILITAR] = new tParserInfo(0, 0, null);
            RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_IP_ESTATICA_ETH] = new tParserInfo(0, 0, null);
            // Four fields of 40, split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_PROXY_ETH] = new tParserInfo(98, 4, new int[]{
                                                                                                        40,
                                                                                                        40,
                                                                                                        40,
                                                                                                        40});
            // Three fields of 40, split on line feeds.
            RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_IP_ETH] = new tParserInfo(98, 3, new int[] { 40,
                                                                                                        40, 40 });
            // Eight flags of 5 characters, 8 × 5 = 40, plus 7 separators gives 47.
            RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_FLAGS] = new tParserInfo(47, 8, new int[] { 5, 5, 5, 5, 5, 5, 5, 5 });



            // A command code with no entry here is still handled: cmd_respuesta then keeps its own
            // (0, 0, null) layout and returns the reply whole in slot 0.
            RespParseHandler.Add(CMD_IM_PROG_UPLOAD, RespParserInfox[(int)PROG_INDEX.CMD_CONF_UPLOAD]);
            RespParseHandler.Add(CMD_IM_LECTURA_CONFIG_UPLOAD, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONF_UPLOAD]);
            RespParseHandler.Add(CMD_IM_LECTURA_FECHA, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_FECHA]);
            RespParseHandler.Add(CMD_IM_LECTURA_LAST_Z, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_LAST_Z]);
            RespParseHandler.Add(CMD_IM_LECTURA_Z_NUM, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_NUM]);
            RespParseHandler.Add(CMD_IM_LECTURA_Z_FECHA, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_Z_FECHA]);
            RespParseHandler.Add(CMD_IM_DIAGNOSTICO, RespParserInfox[(int)PROG_INDEX.CMD_DIAGNOSTICO]);

            RespParseHandler.Add(CMD_IM_PROG_COM_PC, RespParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PC]);
            RespParseHandler.Add(CMD_IM_PROG_COM_PRINTER, RespParserInfox[(int)PROG_INDEX.CMD_PROG_COM_PRINTER]);
            RespParseHandler.Add(CMD_IM_ASOCIACION, RespParserInfox[(int)PROG_INDEX.CMD_ASOCIACION]);
            RespParseHandler.Add(CMD_IM_SERIALIZAR, RespParserInfox[(int)PROG_INDEX.CMD_SERIALIZAR]);
            RespParseHandler.Add(CMD_IM_FW_UPDATE, RespParserInfox[(int)PROG_INDEX.CMD_FW_UPDATE]);
            RespParseHandler.Add(CMD_IM_STATUS_SV, RespParserInfox[(int)PROG_INDEX.CMD_STATUS_SV]);
            RespParseHandler.Add(CMD_IM_LECTURA_CONFIG, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CONFIG]);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_GPRS, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_GPRS]);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI]); 
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_PROP, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_PROP]);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_MAC, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_MAC]);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_WIFI_IP, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_WIFI_IP]); 
            RespParseHandler.Add(CMD_IM_PROG_GPRS, RespParserInfox[(int)PROG_INDEX.CMD_PROG_GPRS]);
            RespParseHandler.Add(CMD_IM_LECTURA_REDES_DISPO, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_REDES_DISPO]);
            RespParseHandler.Add(CMD_IM_PROG_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_PROG_WIFI]);
            RespParseHandler.Add(CMD_IM_PROG_IP_PARAM, RespParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM]);
            RespParseHandler.Add(CMD_IM_PROG_IP_PARAM_DHCP, RespParserInfox[(int)PROG_INDEX.CMD_PROG_IP_PARAM_DHCP]);
            RespParseHandler.Add(CMD_IM_LECTURA_ESTADO, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ESTADO]);
            RespParseHandler.Add(CMD_IM_LECTURA_ERRORES, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES]);
            RespParseHandler.Add(CMD_IM_BAJA_TEMP, RespParserInfox[(int)PROG_INDEX.CMD_BAJA_TEMP]);
            RespParseHandler.Add(CMD_IM_LECTURA_ERRORES_FECHA, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_ERRORES_FECHA]);
            RespParseHandler.Add(CMD_IM_CONFIRM_SRLZ, RespParserInfox[(int)PROG_INDEX.CMD_CONFIRM_SRLZ]);
            RespParseHandler.Add(CMD_IM_CONFIRM_BAJA, RespParserInfox[(int)PROG_INDEX.CMD_CONFIRM_BAJA]);
            RespParseHandler.Add(CMD_IM_CONFIRM_ASOC, RespParserInfox[(int)PROG_INDEX.CMD_CONFIRM_ASOC]);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_PUERTOS, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_CNF_PUERTOS]);
            RespParseHandler.Add(CMD_IM_SOLICITAR_CODIGO_DESBLOQ, RespParserInfox[(int)PROG_INDEX.CMD_SOLICITAR_CODIGO_DESBLOQ]);
            RespParseHandler.Add(CMD_IM_ENVIAR_CODIGO_DESBLOQ, RespParserInfox[(int)PROG_INDEX.CMD_ENVIAR_CODIGO_DESBLOQ]);

            RespParseHandler.Add(CMD_IM_CAMBIAR_MODO_MODULO_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_CAMBIAR_MODO]);
            RespParseHandler.Add(CMD_IM_PROG_RESET_USUARIO_PAG_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_RESET_USUARIO_PWW]);
            RespParseHandler.Add(CMD_IM_PROG_USUARIO_PAG_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_CONFIGURAR_USUARIO_PWW]);

            // Filled just before its Add, for the same struct-copy reason as in the command table.
            // Two 64-character fields delimited by LF.
            RespParserInfox[(int)PROG_INDEX.CMD_LEER_USUARIO_PWW] = new tParserInfo(128, 2,
                                                                        new int[] { 64, 64 }, (int)CTRL_CARACTERS2.LF);
            RespParseHandler.Add(CMD_IM_LECTURA_CNF_USER_WEB_WIFI, RespParserInfox[(int)PROG_INDEX.CMD_LEER_USUARIO_PWW]);

            RespParseHandler.Add(CMD_IM_PROG_PROXY_ETH, RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH]);
            RespParseHandler.Add(CMD_IM_PROG_PROXY_ETH_DESHABILITAR, RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_PROXY_ETH_DESHABILITAR]);
            RespParseHandler.Add(CMD_IM_PROG_IP_ESTATICA_ETH, RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_IP_ESTATICA_ETH]);
            RespParseHandler.Add(CMD_IM_PROG_LECTURA_CONF_PROXY_ETH, RespParserInfox[(int)PROG_INDEX.CMD_IM_PROG_LECTURA_CONF_PROXY_ETH]);
            RespParseHandler.Add(CMD_IM_LEER_FLAGS, RespParserInfox[(int)PROG_INDEX.CMD_LECTURA_FLAGS]);

        }

        /// <summary>
        /// Returns true only when the code is in CmdParseHandler, enviar succeeds, and the reply
        /// array has a non-null slot 0; only in that case is Respuesta replaced. For example,
        /// Send("Cp", new[] { "3", "1" }) queues "Cp" and two one-wide fields. An unknown code
        /// returns false and nothing is sent.
        /// </summary>
        public bool Send(string sCmd, string[] sBuff)
        {
            bool bRetorno = false;
            // A default struct has nArgs 0, so agregar is skipped unless the lookup finds a layout
            // with arguments.
            tParserInfo tpiAux = new tParserInfo();

            // A null code returns false before anything is queued.
            if (sCmd == null)
                return false;

            // The command code is queued as the first field before the layout is looked up, so it
            // is queued even when the lookup then fails.
            AgregarCampo(false, sCmd, (int)CTRL_CARACTERS2.SEPARADOR);

            // The layout is the entry whose key is sCmd itself, so a short code such as "S" or
            // "d" never takes the layout of a longer key that contains it ("US", "Cwd").
            foreach (KeyValuePair<string, object> kvp in CmdParseHandler)
            {
                if (kvp.Key == sCmd)
                {
                    tpiAux = (tParserInfo)kvp.Value;
                    bRetorno = true;
                    break;
                }
            }

            // Commands with nArgs 0 are sent as the bare code; sBuff is not read for them and may
            // be null.
            if (tpiAux.nArgs != 0 && bRetorno)
            {
                bRetorno = agregar(tpiAux, sBuff);
            }

            // Reached only when the lookup matched, and agregar, when it was called, returned
            // true.
            if (bRetorno)
                bRetorno = enviar();

            if (bRetorno)
            {
                // Success depends on slot 0 of the reply. An empty reply to a split layout such as
                // "LO" (nArgs 8) leaves all slots null and returns false. The same empty reply to
                // an unsplit layout such as "Lwm" (nArgs 1) stores "" in slot 0 and returns true.
                sGeneralResp = cmd_respuesta(sCmd);
                if(sGeneralResp[0] == null)
                    bRetorno = false;
                else
                    bRetorno = true;
            }


            return bRetorno;

        }

        /// <summary>
        /// Queues up to nArgs values from sBuff, in order, using width iArgSize[i] and the layout's
        /// separator for each one. A null sBuff throws NullReferenceException at the foreach. Extra
        /// values are ignored, and fewer values simply queue fewer fields. Every registered layout
        /// with nArgs above 0 has exactly nArgs widths, which keeps iArgSize[i] within range.
        /// </summary>
        private bool agregar(tParserInfo tpiAux, string[] sBuff)
        {
            int i=0;
            int iINC = 1;
            bool bRETORNO=true;
            foreach (string str in sBuff)
            {
                // The first value is queued with false and every later one with true.
                if (iINC == 1)
                    AgregarCampo(false, str, tpiAux.iArgSize[i], tpiAux.iSeparador);
                else
                    AgregarCampo(true, str, tpiAux.iArgSize[i], tpiAux.iSeparador);

                // The width index advances only for multi-field layouts. With nArgs 1 the loop
                // stops after one value anyway, so iArgSize[0] is the only width read.
                if (tpiAux.nArgs > 1)
                {
                    i++;
                }

                // Trace with nArgs 2 and sBuff {"3","1","x"}: "3" is queued with width
                // iArgSize[0], then "1" with iArgSize[1]. When iINC equals 2 the loop breaks, so
                // "x" is never queued.
                if (tpiAux.nArgs == iINC)
                {
                    break;
                }
                iINC++;
            }

            // Always true; the result of the return depends only on how many fields were queued.
            return bRETORNO;
        }

        /// <summary>
        /// Reads one reply with the inherited leer and shapes it by the layout registered in
        /// RespParseHandler for sCmd. It never returns null: the result is either the split lines
        /// or a 100-slot array with the reply, or nothing, in slot 0.
        /// </summary>
        private string[] cmd_respuesta(string sCmd )
        {

	        tMensajes tMsg;
            string[] sArchivo;
	        tParserInfo tpiAux = new tParserInfo();

            string sRX ="";


            try
            {
                // The message helper and a fresh 100-slot result array are created on each call,
                // so replies from earlier calls are not carried over.
                tMsg = new tMensajes();
                sArchivo = new string[100];
                // Used when the code has no response entry; its nArgs 0 makes the reply stay
                // whole.
                tpiAux = new tParserInfo(0, 0, null);


                sRX = leer();

                   // On a null read an error is shown to the user and the all-null array is
                   // returned, which makes Send return false.
                   if (sRX == null)
                    {
                        tMsg.MostrarError("Error, no se obtuvo respuesta");
                        return sArchivo;
                    }


                // Uses the same key rule as Send, against RespParseHandler. If nothing matches,
                // tpiAux keeps nArgs 0 and the reply is returned unsplit.
                foreach (KeyValuePair<string, object> kvp in RespParseHandler)
                {
                    if (kvp.Key == sCmd)
                    {
                        tpiAux = (tParserInfo)kvp.Value;
                        break;
                    }
                }

                // Split layouts need a non-empty reply. An empty reply falls through both branches
                // and leaves every slot null.
                if (tpiAux.nArgs > 1 && sRX.Length >= 1)
                {
                    // The split result replaces the 100-slot array and has exactly as many
                    // elements as there are segments. For example, "0001\n0002\n" gives
                    // {"0001","0002",""}, including the trailing empty string.
                    sArchivo = sRX.Split('\n');
                }
                else if(!(tpiAux.nArgs > 1))
                {
                    // Layouts with nArgs 0 or 1 keep the whole reply, including any line feeds, in
                    // slot 0.
                    sArchivo[0] = sRX;
                }

                return sArchivo;

            }
            catch (Exception e)
            {
                // Callers receive a plain Exception whose message is "ERROR: " followed by the
                // message of whatever was thrown inside the try.
                throw new Exception("ERROR: " + e.Message);
            }

        }
        /// <summary>
        /// PROG_INDEX enum que presenta los índices de cada comando
        /// </summary>
        private enum PROG_INDEX
        {
            ///Comando de conf de asociación
            CMD_ASOCIACION  ,
            ///Comando de conf de Puerto Serial PC
            CMD_PROG_COM_PC ,
            ///Comando de conf de Puerto serial Impresora
            CMD_PROG_COM_PRINTER ,
            ///Comando de conf de GPRS
            CMD_PROG_GPRS ,
            ///Comando de conf de WIFI
            CMD_PROG_WIFI,
            ///Comando de serialización
            CMD_SERIALIZAR,
            ///Comando de carga de certificado de serialización
            CMD_SRLZ_CARGA_CERT,
            ///Comando de confirmación de carga de certificado de serialización
            CMD_SRLZ_VAL_CARGA_CERT,
            ///Comando de carga de huella de certificado
            CMD_CARGA_HUELLA_CERT,
            ///Comando de confirmación de carga de huella de certificado
            CMD_VAL_CARGA_HUELLA_CERT,
            ///Comando de configuración de credenciales
            CMD_CONFIG_CREDENCIAL,
            ///Comando de confirmación de configuración de credenciales
            CMD_VAL_CONFIG_CREDENCIAL,
            ///Comando de configuración del endpoint
            CMD_ENDPOINT_CONFIG,
            /// Comando para leer llave publica impresora
            CMD_IM_LEER_LLAVE_PF,
            /// Comando para confirmar la lectura de la llave publica
            CMD_IM_LEER_LLAVE_PF_CONFIRM,
            /// Comando para cargar los certificados en la impresora
            CMD_CARGA_CERTIF,
            /// Comando para confirmar que los certificados se cargaron en la impresora
            CMD_CONFIRM_CARGA_CERTIF,
            /// Comando para cargar en la impresora la huella digital
            CMD_CARGA_FGPRT,
            /// Comando de confirmación de serialización
            CMD_CONFIRM_SRLZ,
            /// Comando de confirmación de asociación
            CMD_CONFIRM_ASOC,
            /// Comando de confirmación de baja
            CMD_CONFIRM_BAJA,
            /// Comando de baja temporal
            CMD_BAJA_TEMP,
            /// Comando de actualización de firmware
            CMD_FW_UPDATE,
            /// Comando de configuración de URL del Web Service
            CMD_PROG_URL_ITAX,
            /// Comando de configuración de URL del Web Service Firmware
            CMD_PROG_URL_FRIW,
            /// Comando de configuración de parámetros IP
            CMD_PROG_IP_PARAM,
            /// Comando de configuración de parámetros IP Dinámicas
            CMD_PROG_IP_PARAM_DHCP,
            /// Comando de configuración de fecha y hora
            CMD_PROG_FECHA,
            /// Comando de status de servidor
            CMD_STATUS_SV,
            /// Comando de lectura de la configuración
            CMD_LECTURA_CONFIG,
            /// Comando de lectura parámetros GPRS
            CMD_LECTURA_GPRS,
            /// Comando de lectura parámetros WIFI
            CMD_LECTURA_WIFI,
            /// Comando de lectura de WIFI Properties
            CMD_LECTURA_WIFI_PROP,
            /// Comando de lectura de WIFI MAC
            CMD_LECTURA_WIFI_MAC,
            /// Comando de lectura de WIFI IP
            CMD_LECTURA_WIFI_IP,
            /// Comando de lectura de estado
            CMD_LECTURA_ESTADO,
            /// Comando de lectura de errores
            CMD_LECTURA_ERRORES,
            /// Comando de lectura de errores por fechas
            CMD_LECTURA_ERRORES_FECHA,
            /// Comando de lectura de puertos confirmados
            CMD_LECTURA_CNF_PUERTOS,
            /// Comando de lectura de la última Z
            CMD_LECTURA_LAST_Z,
            /// Comando de lectura de Z por número
            CMD_LECTURA_Z_NUM,
            /// Comando de lectura de Z por fecha
            CMD_LECTURA_Z_FECHA,
            /// Comando de solicitar código desbloqueo SD
            CMD_SOLICITAR_CODIGO_DESBLOQ,
            /// Comando de enviar código desbloqueo SD
            CMD_ENVIAR_CODIGO_DESBLOQ,
            /// Comando de diagnostico
            CMD_DIAGNOSTICO,
            /// Configuración del Upload
            CMD_CONF_UPLOAD,
            /// Lectura de Configuración del Upload
            CMD_LECTURA_CONF_UPLOAD,
            /// Lectura de certificado
            CMD_LECTURA_CERTIF,
            /// Lectura fecha de la impresora
            CMD_LECTURA_FECHA,
            /// Lectura de las redes disponibles
            CMD_LECTURA_REDES_DISPO,
            /// Lectura de los flags
            CMD_LECTURA_FLAGS,
            /// Configuración de los flags
            CMD_CONFIG_FLAGS,
            /// Lectura de credenciales
            CMD_LEER_CREDENCIALES,
            /// Configuración de la hora de la Z
            CMD_SET_Z_DATE,
            /// Lectura parámetros del proxy
            CMD_LECTURA_PROXY,
            /// Configurar parámetros del proxy
            CMD_CONFIGURAR_PROXY,
            /// Configurar parámetros de usuario y contraseña para acceder al web deploy de la impresora
            CMD_CONFIGURAR_USUARIO_PWW,
            /// Configurar parámetros de mac nueva para SSID
            CMD_CONFIGURAR_MAC,
            /// Configurar a valores por defecto el usuario y contraseña para acceder al web deploy de la impresora
            CMD_RESET_USUARIO_PWW,
            /// Leer el usuario y contraseña para acceder al web deploy de la impresora
            CMD_LEER_USUARIO_PWW,
            /// Solicitar cambio de modo de la impresora de working a parámetros o viceversa
            CMD_CAMBIAR_MODO,
            /// Comando de conf de proxy eth
            CMD_IM_PROG_PROXY_ETH,
            /// Comando para deshabilitar el proxy eth
            CMD_IM_PROG_PROXY_ETH_DESHABILITAR,
            ///Comando de conf de IP ETH MANUAL
            CMD_IM_PROG_IP_ESTATICA_ETH,
            ///Comandos de lectura de configuracion de proxy
            CMD_IM_PROG_LECTURA_CONF_PROXY_ETH,
            ///Comandos de lectura de configuracion de ip
            CMD_IM_PROG_LECTURA_CONF_IP_ETH,
            ///Contador del número de comandos que existen
            num_comandos,
        };

        /// <summary>
        /// CTRL_CARACTERS2 private enum
        /// </summary>
        private enum CTRL_CARACTERS2
        {
            /// <summary>
            /// Only SEPARADOR (6) and LF (7) are used in this class; they are cast to int, stored
            /// in iSeparador and passed to AgregarCampo. Their values come from declaration order,
            /// so reordering or inserting members changes what is passed.
            /// </summary>
            STX     ,
            ETX     ,
            ACK     ,   
            NACK    , 
            ENQ     ,   
            EOT     ,
            SEPARADOR,
            LF
        };

    }
}
