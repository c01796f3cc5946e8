/*
 * Tests the two-step factory commands. Serialization, association and temporary removal are each
 * sent and then confirmed with a second call, after which the configuration or mode read back
 * shows the change. A confirmation with nothing pending throws, and refused input either throws or
 * returns false, depending on the case.
 */
using System;
using ImobileClasses;
using Xunit;

namespace ImobileClasses.Tests
{
    [Collection("Imobile")]
    public class FabricaTests
    {
        private readonly tImobileCmd imobile;

        public FabricaTests(Dispositivo dispositivo)
        {
            imobile = dispositivo.Imobile;
        }

        /// <summary>
        /// Builds a record with all eleven association fields filled; the tests change one field of
        /// it to produce a failing case.
        /// </summary>
        private static tImobileInfo Asociacion()
        {
            tImobileInfo info = new tImobileInfo();
            info.SerialImobile = "Z8A0000001";
            info.SerialImpresora = "PR00000001";
            info.ID_Fiscal = "J-12345678";
            info.HostItax = "itax.ejemplo.test";
            info.ServicioItax = "443";
            info.ServidorFw = "fw.ejemplo.test";
            info.ServicioFwUp = "8080";
            info.APN = "internet.movil";
            info.UsuarioAPN = "usuario";
            info.Password = "clave";
            info.TipoSeguridad = "PAP";
            return info;
        }

        private void Asociar(tImobileInfo info)
        {
            Assert.True(imobile.asociacion(ref info));
            Assert.True(imobile.confirmar_asociacion());
        }

        [Fact]
        public void SerializarYConfirmar()
        {
            String serial = "Z8A0000009";
            tImobileInfo leido = new tImobileInfo();

            Assert.True(imobile.serializar(ref serial));
            Assert.True(imobile.confirmar_serializacion());
            Assert.True(imobile.obtener_configuracion(ref leido));
            Assert.Equal(serial, leido.SerialImobile);

            // The first confirmation used up the pending step, so a second one throws with this
            // message.
            Exception e = Assert.Throws<Exception>(() => imobile.confirmar_serializacion());
            Assert.Equal("Error en código de Confirmacion", e.Message);

            // S goes out with its own 10-character layout, not with that of a longer key such as US.
            serial = "Z8A000000912";
            // Twelve characters go in, and the serial reads back cut to its first ten.
            Assert.True(imobile.serializar(ref serial));
            Assert.True(imobile.confirmar_serializacion());
            Assert.True(imobile.obtener_configuracion(ref leido));
            Assert.Equal("Z8A0000009", leido.SerialImobile);
        }

        [Fact]
        public void AsociarYConfirmar()
        {
            tImobileInfo info = Asociacion();
            tImobileInfo leido = new tImobileInfo();
            tImobileEstado estado = new tImobileEstado();

            Asociar(info);

            Assert.True(imobile.obtener_configuracion(ref leido));
            Assert.Equal(info.SerialImobile, leido.SerialImobile);
            Assert.Equal(info.SerialImpresora, leido.SerialImpresora);
            Assert.Equal(info.ID_Fiscal, leido.ID_Fiscal);
            Assert.Equal(info.HostItax, leido.HostItax);
            // The firmware server given as ServidorFw reads back as HostFabrica.
            Assert.Equal(info.ServidorFw, leido.HostFabrica);
            Assert.True(imobile.obtener_estado(ref estado));
            // After a confirmed association the mode is CONFIGURACION.
            Assert.Equal("CONFIGURACION", estado.ModoImobile);
        }

        [Fact]
        public void AsociacionConCampoObligatorioVacioLanza()
        {
            tImobileInfo info = Asociacion();
            info.ID_Fiscal = "";
            // An empty required field throws instead of returning false.
            Exception e = Assert.Throws<Exception>(() => imobile.asociacion(ref info));
            Assert.Equal("Error en Envio de Comando", e.Message);

            info = Asociacion();
            info.ServidorFw = "";
            info.ModeloHwImobile = 1;
            // Setting ModeloHwImobile to 1 does not make an empty ServidorFw acceptable.
            Assert.Throws<Exception>(() => imobile.asociacion(ref info));
        }

        [Fact]
        public void AsociacionConCampoLargoFallaLaVerificacion()
        {
            tImobileInfo info = Asociacion();
            info.APN = new String('x', 41);

            // A 41-character APN gives false rather than an exception, and the confirmation that
            // follows fails as well.
            Assert.False(imobile.asociacion(ref info));
            Assert.False(imobile.confirmar_asociacion());
        }

        [Fact]
        public void BajaTemporalDeLaAsociacion()
        {
            tImobileInfo info = Asociacion();
            tImobileEstado estado = new tImobileEstado();
            Asociar(info);

            // A serial that differs from the associated one is refused; the matching serial,
            // printer serial and fiscal ID then go through.
            Assert.False(imobile.baja_temporal("Z8A0000002", info.SerialImpresora, info.ID_Fiscal));
            Assert.True(imobile.baja_temporal(info.SerialImobile, info.SerialImpresora, info.ID_Fiscal));
            Assert.True(imobile.confirmacion_baja_temp());
            Assert.True(imobile.obtener_estado(ref estado));
            // Confirming the removal takes the device back to REGISTRO.
            Assert.Equal("REGISTRO", estado.ModoImobile);
        }
    }
}
