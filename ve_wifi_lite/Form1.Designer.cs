namespace ve_wifi_lite
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpPuerto = new System.Windows.Forms.GroupBox();
            this.grpRed = new System.Windows.Forms.GroupBox();
            this.grpIp = new System.Windows.Forms.GroupBox();
            this.grpModo = new System.Windows.Forms.GroupBox();
            this.grpRedes = new System.Windows.Forms.GroupBox();
            this.grpEstado = new System.Windows.Forms.GroupBox();
            this.grpWeb = new System.Windows.Forms.GroupBox();
            this.lblPuerto = new System.Windows.Forms.Label();
            this.cmbPuerto = new System.Windows.Forms.ComboBox();
            this.btnConectar = new System.Windows.Forms.Button();
            this.lblEquipo = new System.Windows.Forms.Label();
            this.lblPerfil = new System.Windows.Forms.Label();
            this.cmbPerfil = new System.Windows.Forms.ComboBox();
            this.lblSsid = new System.Windows.Forms.Label();
            this.txtSsid = new System.Windows.Forms.TextBox();
            this.lblClaveRed = new System.Windows.Forms.Label();
            this.txtClaveRed = new System.Windows.Forms.TextBox();
            this.lblSeguridad = new System.Windows.Forms.Label();
            this.cmbSeguridad = new System.Windows.Forms.ComboBox();
            this.btnConfigurarRed = new System.Windows.Forms.Button();
            this.rbDhcp = new System.Windows.Forms.RadioButton();
            this.rbEstatica = new System.Windows.Forms.RadioButton();
            this.lblIp = new System.Windows.Forms.Label();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lblMascara = new System.Windows.Forms.Label();
            this.txtMascara = new System.Windows.Forms.TextBox();
            this.lblPuerta = new System.Windows.Forms.Label();
            this.txtPuerta = new System.Windows.Forms.TextBox();
            this.lblDns = new System.Windows.Forms.Label();
            this.txtDns = new System.Windows.Forms.TextBox();
            this.btnConfigurarIp = new System.Windows.Forms.Button();
            this.rbAp = new System.Windows.Forms.RadioButton();
            this.rbEstacion = new System.Windows.Forms.RadioButton();
            this.btnModo = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.lstRedes = new System.Windows.Forms.ListBox();
            this.btnEstadoWifi = new System.Windows.Forms.Button();
            this.lstEstado = new System.Windows.Forms.ListBox();
            this.lblUsuarioWeb = new System.Windows.Forms.Label();
            this.txtUsuarioWeb = new System.Windows.Forms.TextBox();
            this.lblClaveWeb = new System.Windows.Forms.Label();
            this.txtClaveWeb = new System.Windows.Forms.TextBox();
            this.btnLeerUsuario = new System.Windows.Forms.Button();
            this.btnGuardarUsuario = new System.Windows.Forms.Button();
            this.btnReiniciarUsuario = new System.Windows.Forms.Button();
            this.grpPuerto.SuspendLayout();
            this.grpRed.SuspendLayout();
            this.grpIp.SuspendLayout();
            this.grpModo.SuspendLayout();
            this.grpRedes.SuspendLayout();
            this.grpEstado.SuspendLayout();
            this.grpWeb.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPuerto
            // 
            this.grpPuerto.Controls.Add(this.lblPuerto);
            this.grpPuerto.Controls.Add(this.cmbPuerto);
            this.grpPuerto.Controls.Add(this.btnConectar);
            this.grpPuerto.Controls.Add(this.lblEquipo);
            this.grpPuerto.Location = new System.Drawing.Point(12, 12);
            this.grpPuerto.Name = "grpPuerto";
            this.grpPuerto.Size = new System.Drawing.Size(380, 80);
            this.grpPuerto.TabIndex = 0;
            this.grpPuerto.TabStop = false;
            this.grpPuerto.Text = "Puerto";
            // 
            // lblPuerto
            // 
            this.lblPuerto.AutoSize = true;
            this.lblPuerto.Location = new System.Drawing.Point(10, 25);
            this.lblPuerto.Name = "lblPuerto";
            this.lblPuerto.Size = new System.Drawing.Size(55, 13);
            this.lblPuerto.TabIndex = 0;
            this.lblPuerto.Text = "Puerto:";
            // 
            // cmbPuerto
            // 
            this.cmbPuerto.FormattingEnabled = true;
            this.cmbPuerto.Location = new System.Drawing.Point(70, 22);
            this.cmbPuerto.Name = "cmbPuerto";
            this.cmbPuerto.Size = new System.Drawing.Size(200, 21);
            this.cmbPuerto.TabIndex = 1;
            // 
            // btnConectar
            // 
            this.btnConectar.Location = new System.Drawing.Point(280, 20);
            this.btnConectar.Name = "btnConectar";
            this.btnConectar.Size = new System.Drawing.Size(90, 23);
            this.btnConectar.TabIndex = 2;
            this.btnConectar.Text = "Conectar";
            this.btnConectar.UseVisualStyleBackColor = true;
            this.btnConectar.Click += new System.EventHandler(this.btnConectar_Click);
            // 
            // lblEquipo
            // 
            this.lblEquipo.Location = new System.Drawing.Point(10, 52);
            this.lblEquipo.Name = "lblEquipo";
            this.lblEquipo.Size = new System.Drawing.Size(360, 20);
            this.lblEquipo.TabIndex = 3;
            this.lblEquipo.Text = "";
            // 
            // grpRed
            // 
            this.grpRed.Controls.Add(this.lblPerfil);
            this.grpRed.Controls.Add(this.cmbPerfil);
            this.grpRed.Controls.Add(this.lblSsid);
            this.grpRed.Controls.Add(this.txtSsid);
            this.grpRed.Controls.Add(this.lblClaveRed);
            this.grpRed.Controls.Add(this.txtClaveRed);
            this.grpRed.Controls.Add(this.lblSeguridad);
            this.grpRed.Controls.Add(this.cmbSeguridad);
            this.grpRed.Controls.Add(this.btnConfigurarRed);
            this.grpRed.Location = new System.Drawing.Point(12, 100);
            this.grpRed.Name = "grpRed";
            this.grpRed.Size = new System.Drawing.Size(380, 150);
            this.grpRed.TabIndex = 1;
            this.grpRed.TabStop = false;
            this.grpRed.Text = "Red Wi-Fi";
            // 
            // lblPerfil
            // 
            this.lblPerfil.AutoSize = true;
            this.lblPerfil.Location = new System.Drawing.Point(10, 25);
            this.lblPerfil.Name = "lblPerfil";
            this.lblPerfil.Size = new System.Drawing.Size(70, 13);
            this.lblPerfil.TabIndex = 0;
            this.lblPerfil.Text = "Perfil:";
            // 
            // cmbPerfil
            // 
            this.cmbPerfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPerfil.FormattingEnabled = true;
            this.cmbPerfil.Items.AddRange(new object[] {
            "0", "1"});
            this.cmbPerfil.Location = new System.Drawing.Point(90, 22);
            this.cmbPerfil.Name = "cmbPerfil";
            this.cmbPerfil.Size = new System.Drawing.Size(160, 21);
            this.cmbPerfil.TabIndex = 1;
            // 
            // lblSsid
            // 
            this.lblSsid.AutoSize = true;
            this.lblSsid.Location = new System.Drawing.Point(10, 52);
            this.lblSsid.Name = "lblSsid";
            this.lblSsid.Size = new System.Drawing.Size(70, 13);
            this.lblSsid.TabIndex = 2;
            this.lblSsid.Text = "SSID:";
            // 
            // txtSsid
            // 
            this.txtSsid.Location = new System.Drawing.Point(90, 49);
            this.txtSsid.Name = "txtSsid";
            this.txtSsid.Size = new System.Drawing.Size(160, 20);
            this.txtSsid.TabIndex = 3;
            // 
            // lblClaveRed
            // 
            this.lblClaveRed.AutoSize = true;
            this.lblClaveRed.Location = new System.Drawing.Point(10, 79);
            this.lblClaveRed.Name = "lblClaveRed";
            this.lblClaveRed.Size = new System.Drawing.Size(70, 13);
            this.lblClaveRed.TabIndex = 4;
            this.lblClaveRed.Text = "Clave:";
            // 
            // txtClaveRed
            // 
            this.txtClaveRed.Location = new System.Drawing.Point(90, 76);
            this.txtClaveRed.Name = "txtClaveRed";
            this.txtClaveRed.Size = new System.Drawing.Size(160, 20);
            this.txtClaveRed.TabIndex = 5;
            // 
            // lblSeguridad
            // 
            this.lblSeguridad.AutoSize = true;
            this.lblSeguridad.Location = new System.Drawing.Point(10, 106);
            this.lblSeguridad.Name = "lblSeguridad";
            this.lblSeguridad.Size = new System.Drawing.Size(70, 13);
            this.lblSeguridad.TabIndex = 6;
            this.lblSeguridad.Text = "Seguridad:";
            // 
            // cmbSeguridad
            // 
            this.cmbSeguridad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeguridad.FormattingEnabled = true;
            this.cmbSeguridad.Items.AddRange(new object[] {
            "Open", "WEP", "WPA", "WPA2"});
            this.cmbSeguridad.Location = new System.Drawing.Point(90, 103);
            this.cmbSeguridad.Name = "cmbSeguridad";
            this.cmbSeguridad.Size = new System.Drawing.Size(160, 21);
            this.cmbSeguridad.TabIndex = 7;
            // 
            // btnConfigurarRed
            // 
            this.btnConfigurarRed.Location = new System.Drawing.Point(270, 115);
            this.btnConfigurarRed.Name = "btnConfigurarRed";
            this.btnConfigurarRed.Size = new System.Drawing.Size(100, 23);
            this.btnConfigurarRed.TabIndex = 8;
            this.btnConfigurarRed.Text = "Configurar red";
            this.btnConfigurarRed.UseVisualStyleBackColor = true;
            this.btnConfigurarRed.Click += new System.EventHandler(this.btnConfigurarRed_Click);
            // 
            // grpIp
            // 
            this.grpIp.Controls.Add(this.rbDhcp);
            this.grpIp.Controls.Add(this.rbEstatica);
            this.grpIp.Controls.Add(this.lblIp);
            this.grpIp.Controls.Add(this.txtIp);
            this.grpIp.Controls.Add(this.lblMascara);
            this.grpIp.Controls.Add(this.txtMascara);
            this.grpIp.Controls.Add(this.lblPuerta);
            this.grpIp.Controls.Add(this.txtPuerta);
            this.grpIp.Controls.Add(this.lblDns);
            this.grpIp.Controls.Add(this.txtDns);
            this.grpIp.Controls.Add(this.btnConfigurarIp);
            this.grpIp.Location = new System.Drawing.Point(12, 258);
            this.grpIp.Name = "grpIp";
            this.grpIp.Size = new System.Drawing.Size(380, 175);
            this.grpIp.TabIndex = 2;
            this.grpIp.TabStop = false;
            this.grpIp.Text = "Direccionamiento";
            // 
            // rbDhcp
            // 
            this.rbDhcp.AutoSize = true;
            this.rbDhcp.Checked = true;
            this.rbDhcp.Location = new System.Drawing.Point(10, 22);
            this.rbDhcp.Name = "rbDhcp";
            this.rbDhcp.Size = new System.Drawing.Size(100, 17);
            this.rbDhcp.TabIndex = 0;
            this.rbDhcp.TabStop = true;
            this.rbDhcp.Text = "DHCP";
            this.rbDhcp.UseVisualStyleBackColor = true;
            // 
            // rbEstatica
            // 
            this.rbEstatica.AutoSize = true;
            this.rbEstatica.Location = new System.Drawing.Point(120, 22);
            this.rbEstatica.Name = "rbEstatica";
            this.rbEstatica.Size = new System.Drawing.Size(100, 17);
            this.rbEstatica.TabIndex = 1;
            this.rbEstatica.Text = "IP estática";
            this.rbEstatica.UseVisualStyleBackColor = true;
            // 
            // lblIp
            // 
            this.lblIp.AutoSize = true;
            this.lblIp.Location = new System.Drawing.Point(10, 50);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new System.Drawing.Size(70, 13);
            this.lblIp.TabIndex = 2;
            this.lblIp.Text = "IP:";
            // 
            // txtIp
            // 
            this.txtIp.Location = new System.Drawing.Point(110, 47);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(140, 20);
            this.txtIp.TabIndex = 3;
            // 
            // lblMascara
            // 
            this.lblMascara.AutoSize = true;
            this.lblMascara.Location = new System.Drawing.Point(10, 77);
            this.lblMascara.Name = "lblMascara";
            this.lblMascara.Size = new System.Drawing.Size(70, 13);
            this.lblMascara.TabIndex = 4;
            this.lblMascara.Text = "Máscara:";
            // 
            // txtMascara
            // 
            this.txtMascara.Location = new System.Drawing.Point(110, 74);
            this.txtMascara.Name = "txtMascara";
            this.txtMascara.Size = new System.Drawing.Size(140, 20);
            this.txtMascara.TabIndex = 5;
            // 
            // lblPuerta
            // 
            this.lblPuerta.AutoSize = true;
            this.lblPuerta.Location = new System.Drawing.Point(10, 104);
            this.lblPuerta.Name = "lblPuerta";
            this.lblPuerta.Size = new System.Drawing.Size(95, 13);
            this.lblPuerta.TabIndex = 6;
            this.lblPuerta.Text = "Puerta de enlace:";
            // 
            // txtPuerta
            // 
            this.txtPuerta.Location = new System.Drawing.Point(110, 101);
            this.txtPuerta.Name = "txtPuerta";
            this.txtPuerta.Size = new System.Drawing.Size(140, 20);
            this.txtPuerta.TabIndex = 7;
            // 
            // lblDns
            // 
            this.lblDns.AutoSize = true;
            this.lblDns.Location = new System.Drawing.Point(10, 131);
            this.lblDns.Name = "lblDns";
            this.lblDns.Size = new System.Drawing.Size(70, 13);
            this.lblDns.TabIndex = 8;
            this.lblDns.Text = "DNS:";
            // 
            // txtDns
            // 
            this.txtDns.Location = new System.Drawing.Point(110, 128);
            this.txtDns.Name = "txtDns";
            this.txtDns.Size = new System.Drawing.Size(140, 20);
            this.txtDns.TabIndex = 9;
            // 
            // btnConfigurarIp
            // 
            this.btnConfigurarIp.Location = new System.Drawing.Point(270, 140);
            this.btnConfigurarIp.Name = "btnConfigurarIp";
            this.btnConfigurarIp.Size = new System.Drawing.Size(100, 23);
            this.btnConfigurarIp.TabIndex = 10;
            this.btnConfigurarIp.Text = "Configurar IP";
            this.btnConfigurarIp.UseVisualStyleBackColor = true;
            this.btnConfigurarIp.Click += new System.EventHandler(this.btnConfigurarIp_Click);
            // 
            // grpModo
            // 
            this.grpModo.Controls.Add(this.rbAp);
            this.grpModo.Controls.Add(this.rbEstacion);
            this.grpModo.Controls.Add(this.btnModo);
            this.grpModo.Location = new System.Drawing.Point(12, 441);
            this.grpModo.Name = "grpModo";
            this.grpModo.Size = new System.Drawing.Size(380, 55);
            this.grpModo.TabIndex = 3;
            this.grpModo.TabStop = false;
            this.grpModo.Text = "Modo del módulo Wi-Fi";
            // 
            // rbAp
            // 
            this.rbAp.AutoSize = true;
            this.rbAp.Checked = true;
            this.rbAp.Location = new System.Drawing.Point(10, 22);
            this.rbAp.Name = "rbAp";
            this.rbAp.Size = new System.Drawing.Size(120, 17);
            this.rbAp.TabIndex = 0;
            this.rbAp.TabStop = true;
            this.rbAp.Text = "Punto de acceso";
            this.rbAp.UseVisualStyleBackColor = true;
            // 
            // rbEstacion
            // 
            this.rbEstacion.AutoSize = true;
            this.rbEstacion.Location = new System.Drawing.Point(150, 22);
            this.rbEstacion.Name = "rbEstacion";
            this.rbEstacion.Size = new System.Drawing.Size(100, 17);
            this.rbEstacion.TabIndex = 1;
            this.rbEstacion.Text = "Estación";
            this.rbEstacion.UseVisualStyleBackColor = true;
            // 
            // btnModo
            // 
            this.btnModo.Location = new System.Drawing.Point(270, 19);
            this.btnModo.Name = "btnModo";
            this.btnModo.Size = new System.Drawing.Size(100, 23);
            this.btnModo.TabIndex = 2;
            this.btnModo.Text = "Cambiar modo";
            this.btnModo.UseVisualStyleBackColor = true;
            this.btnModo.Click += new System.EventHandler(this.btnModo_Click);
            // 
            // grpRedes
            // 
            this.grpRedes.Controls.Add(this.btnScan);
            this.grpRedes.Controls.Add(this.lstRedes);
            this.grpRedes.Location = new System.Drawing.Point(404, 12);
            this.grpRedes.Name = "grpRedes";
            this.grpRedes.Size = new System.Drawing.Size(380, 160);
            this.grpRedes.TabIndex = 4;
            this.grpRedes.TabStop = false;
            this.grpRedes.Text = "Redes al alcance";
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(10, 20);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(100, 23);
            this.btnScan.TabIndex = 0;
            this.btnScan.Text = "Buscar redes";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lstRedes
            // 
            this.lstRedes.FormattingEnabled = true;
            this.lstRedes.Location = new System.Drawing.Point(10, 50);
            this.lstRedes.Name = "lstRedes";
            this.lstRedes.Size = new System.Drawing.Size(360, 95);
            this.lstRedes.TabIndex = 1;
            // 
            // grpEstado
            // 
            this.grpEstado.Controls.Add(this.btnEstadoWifi);
            this.grpEstado.Controls.Add(this.lstEstado);
            this.grpEstado.Location = new System.Drawing.Point(404, 180);
            this.grpEstado.Name = "grpEstado";
            this.grpEstado.Size = new System.Drawing.Size(380, 160);
            this.grpEstado.TabIndex = 5;
            this.grpEstado.TabStop = false;
            this.grpEstado.Text = "Estado Wi-Fi";
            // 
            // btnEstadoWifi
            // 
            this.btnEstadoWifi.Location = new System.Drawing.Point(10, 20);
            this.btnEstadoWifi.Name = "btnEstadoWifi";
            this.btnEstadoWifi.Size = new System.Drawing.Size(100, 23);
            this.btnEstadoWifi.TabIndex = 0;
            this.btnEstadoWifi.Text = "Leer estado";
            this.btnEstadoWifi.UseVisualStyleBackColor = true;
            this.btnEstadoWifi.Click += new System.EventHandler(this.btnEstadoWifi_Click);
            // 
            // lstEstado
            // 
            this.lstEstado.FormattingEnabled = true;
            this.lstEstado.Location = new System.Drawing.Point(10, 50);
            this.lstEstado.Name = "lstEstado";
            this.lstEstado.Size = new System.Drawing.Size(360, 95);
            this.lstEstado.TabIndex = 1;
            // 
            // grpWeb
            // 
            this.grpWeb.Controls.Add(this.lblUsuarioWeb);
            this.grpWeb.Controls.Add(this.txtUsuarioWeb);
            this.grpWeb.Controls.Add(this.lblClaveWeb);
            this.grpWeb.Controls.Add(this.txtClaveWeb);
            this.grpWeb.Controls.Add(this.btnLeerUsuario);
            this.grpWeb.Controls.Add(this.btnGuardarUsuario);
            this.grpWeb.Controls.Add(this.btnReiniciarUsuario);
            this.grpWeb.Location = new System.Drawing.Point(404, 348);
            this.grpWeb.Name = "grpWeb";
            this.grpWeb.Size = new System.Drawing.Size(380, 148);
            this.grpWeb.TabIndex = 6;
            this.grpWeb.TabStop = false;
            this.grpWeb.Text = "Usuario de la página web";
            // 
            // lblUsuarioWeb
            // 
            this.lblUsuarioWeb.AutoSize = true;
            this.lblUsuarioWeb.Location = new System.Drawing.Point(10, 25);
            this.lblUsuarioWeb.Name = "lblUsuarioWeb";
            this.lblUsuarioWeb.Size = new System.Drawing.Size(70, 13);
            this.lblUsuarioWeb.TabIndex = 0;
            this.lblUsuarioWeb.Text = "Usuario:";
            // 
            // txtUsuarioWeb
            // 
            this.txtUsuarioWeb.Location = new System.Drawing.Point(90, 22);
            this.txtUsuarioWeb.Name = "txtUsuarioWeb";
            this.txtUsuarioWeb.Size = new System.Drawing.Size(160, 20);
            this.txtUsuarioWeb.TabIndex = 1;
            // 
            // lblClaveWeb
            // 
            this.lblClaveWeb.AutoSize = true;
            this.lblClaveWeb.Location = new System.Drawing.Point(10, 52);
            this.lblClaveWeb.Name = "lblClaveWeb";
            this.lblClaveWeb.Size = new System.Drawing.Size(70, 13);
            this.lblClaveWeb.TabIndex = 2;
            this.lblClaveWeb.Text = "Clave:";
            // 
            // txtClaveWeb
            // 
            this.txtClaveWeb.Location = new System.Drawing.Point(90, 49);
            this.txtClaveWeb.Name = "txtClaveWeb";
            this.txtClaveWeb.Size = new System.Drawing.Size(160, 20);
            this.txtClaveWeb.TabIndex = 3;
            // 
            // btnLeerUsuario
            // 
            this.btnLeerUsuario.Location = new System.Drawing.Point(10, 85);
            this.btnLeerUsuario.Name = "btnLeerUsuario";
            this.btnLeerUsuario.Size = new System.Drawing.Size(80, 23);
            this.btnLeerUsuario.TabIndex = 4;
            this.btnLeerUsuario.Text = "Leer";
            this.btnLeerUsuario.UseVisualStyleBackColor = true;
            this.btnLeerUsuario.Click += new System.EventHandler(this.btnLeerUsuario_Click);
            // 
            // btnGuardarUsuario
            // 
            this.btnGuardarUsuario.Location = new System.Drawing.Point(100, 85);
            this.btnGuardarUsuario.Name = "btnGuardarUsuario";
            this.btnGuardarUsuario.Size = new System.Drawing.Size(80, 23);
            this.btnGuardarUsuario.TabIndex = 5;
            this.btnGuardarUsuario.Text = "Guardar";
            this.btnGuardarUsuario.UseVisualStyleBackColor = true;
            this.btnGuardarUsuario.Click += new System.EventHandler(this.btnGuardarUsuario_Click);
            // 
            // btnReiniciarUsuario
            // 
            this.btnReiniciarUsuario.Location = new System.Drawing.Point(190, 85);
            this.btnReiniciarUsuario.Name = "btnReiniciarUsuario";
            this.btnReiniciarUsuario.Size = new System.Drawing.Size(130, 23);
            this.btnReiniciarUsuario.TabIndex = 6;
            this.btnReiniciarUsuario.Text = "Valores por defecto";
            this.btnReiniciarUsuario.UseVisualStyleBackColor = true;
            this.btnReiniciarUsuario.Click += new System.EventHandler(this.btnReiniciarUsuario_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 508);
            this.Controls.Add(this.grpPuerto);
            this.Controls.Add(this.grpRed);
            this.Controls.Add(this.grpIp);
            this.Controls.Add(this.grpModo);
            this.Controls.Add(this.grpRedes);
            this.Controls.Add(this.grpEstado);
            this.Controls.Add(this.grpWeb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WIFI Lite";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.grpPuerto.ResumeLayout(false);
            this.grpPuerto.PerformLayout();
            this.grpRed.ResumeLayout(false);
            this.grpRed.PerformLayout();
            this.grpIp.ResumeLayout(false);
            this.grpIp.PerformLayout();
            this.grpModo.ResumeLayout(false);
            this.grpModo.PerformLayout();
            this.grpRedes.ResumeLayout(false);
            this.grpRedes.PerformLayout();
            this.grpEstado.ResumeLayout(false);
            this.grpEstado.PerformLayout();
            this.grpWeb.ResumeLayout(false);
            this.grpWeb.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPuerto;
        private System.Windows.Forms.GroupBox grpRed;
        private System.Windows.Forms.GroupBox grpIp;
        private System.Windows.Forms.GroupBox grpModo;
        private System.Windows.Forms.GroupBox grpRedes;
        private System.Windows.Forms.GroupBox grpEstado;
        private System.Windows.Forms.GroupBox grpWeb;
        private System.Windows.Forms.Label lblPuerto;
        private System.Windows.Forms.ComboBox cmbPuerto;
        private System.Windows.Forms.Button btnConectar;
        private System.Windows.Forms.Label lblEquipo;
        private System.Windows.Forms.Label lblPerfil;
        private System.Windows.Forms.ComboBox cmbPerfil;
        private System.Windows.Forms.Label lblSsid;
        private System.Windows.Forms.TextBox txtSsid;
        private System.Windows.Forms.Label lblClaveRed;
        private System.Windows.Forms.TextBox txtClaveRed;
        private System.Windows.Forms.Label lblSeguridad;
        private System.Windows.Forms.ComboBox cmbSeguridad;
        private System.Windows.Forms.Button btnConfigurarRed;
        private System.Windows.Forms.RadioButton rbDhcp;
        private System.Windows.Forms.RadioButton rbEstatica;
        private System.Windows.Forms.Label lblIp;
        private System.Windows.Forms.TextBox txtIp;
        private System.Windows.Forms.Label lblMascara;
        private System.Windows.Forms.TextBox txtMascara;
        private System.Windows.Forms.Label lblPuerta;
        private System.Windows.Forms.TextBox txtPuerta;
        private System.Windows.Forms.Label lblDns;
        private System.Windows.Forms.TextBox txtDns;
        private System.Windows.Forms.Button btnConfigurarIp;
        private System.Windows.Forms.RadioButton rbAp;
        private System.Windows.Forms.RadioButton rbEstacion;
        private System.Windows.Forms.Button btnModo;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.ListBox lstRedes;
        private System.Windows.Forms.Button btnEstadoWifi;
        private System.Windows.Forms.ListBox lstEstado;
        private System.Windows.Forms.Label lblUsuarioWeb;
        private System.Windows.Forms.TextBox txtUsuarioWeb;
        private System.Windows.Forms.Label lblClaveWeb;
        private System.Windows.Forms.TextBox txtClaveWeb;
        private System.Windows.Forms.Button btnLeerUsuario;
        private System.Windows.Forms.Button btnGuardarUsuario;
        private System.Windows.Forms.Button btnReiniciarUsuario;
    }
}
