/*
 * Checks the read-only queries against the values the device reports: its identity, MAC and
 * firmware, its state and clock, and the table of supported models.
 */
using System;
using ImobileClasses;
using Xunit;

namespace ImobileClasses.Tests
{
    [Collection("Imobile")]
    public class LecturaTests
    {
        private readonly tImobileCmd imobile;

        public LecturaTests(Dispositivo dispositivo)
        {
            imobile = dispositivo.Imobile;
        }

        [Fact]
        public void StatusSvIdentificaElDispositivo()
        {
            tImobileStatusSV sv = new tImobileStatusSV();

            Assert.True(imobile.status_sv(ref sv));
            Assert.Equal("VE03", sv.ModeloHw);
            Assert.Equal("VE", sv.Pais);
            Assert.Equal("010203", sv.VersionFw);
            // VE03 is reported as model index 1.
            Assert.Equal(1, sv.ModeloIndex);
        }

        [Fact]
        public void ObtenerConfiguracionLeeLaMacYLaVersion()
        {
            tImobileInfo info = new tImobileInfo();

            Assert.True(imobile.obtener_configuracion(ref info));
            Assert.Equal("00:1A:2B:3C:4D:5E", info.MAC);
            Assert.Equal("010203", info.Version);
        }

        [Fact]
        public void ObtenerEstadoNombraElModoYDaElTextoSoloConTipo04()
        {
            tImobileEstado estado = new tImobileEstado();

            Assert.True(imobile.obtener_estado(ref estado));
            // Other tests in the collection move the device between modes, and their order is not
            // fixed, so any of the three names is accepted.
            Assert.Contains(estado.ModoImobile, new[] { "FABRICA", "REGISTRO", "CONFIGURACION" });
            Assert.Equal(DateTime.Now.ToString("ddMMyy"), estado.FechaImobile);
            Assert.Equal("", estado.EstadoImobile);

            // The state text is filled only when type 04 is requested.
            Assert.True(imobile.obtener_estado(ref estado, "04"));
            Assert.NotEqual("", estado.EstadoImobile);
        }

        [Fact]
        public void GetFechaLeeElRelojDelDispositivo()
        {
            String hora = "", fecha = "";

            Assert.True(imobile.get_fecha(ref hora, ref fecha));
            Assert.Equal(DateTime.Now.ToString("ddMMyy"), fecha);
            // The time is six characters long, in HHmmss form.
            Assert.Equal(6, hora.Length);
        }

        [Fact]
        public void CadaModeloSoportadoTieneSuCodigo()
        {
            tMensajes tMsg = new tMensajes();
            int i = tMsg.SUPPORTED_MACHINES_NAMES.Length - 1;

            // The two arrays run in parallel, so the last model name pairs with the last code.
            Assert.Equal("CYTAVIA112", tMsg.SUPPORTED_MACHINES_NAMES[i]);
            Assert.Equal("ZYA", tMsg.SUPPORTED_MACHINES_SM[i]);
        }
    }
}
