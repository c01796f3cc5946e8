using System;
using ImobileClasses;
using Xunit;

namespace ImobileClasses.Tests
{
    /// <summary>
    /// One tImobileCmd on the device that stubs/with-device.sh links to IMOBILE_PORT, shared by the
    /// whole run: the tests of this collection run one after the other.
    /// </summary>
    public class Dispositivo : IDisposable
    {
        public tImobileCmd Imobile = new tImobileCmd(Environment.GetEnvironmentVariable("IMOBILE_PORT"), 9600);

        public void Dispose()
        {
            Imobile.cerrar();
        }
    }

    [CollectionDefinition("Imobile")]
    public class ImobileCollection : ICollectionFixture<Dispositivo>
    {
    }
}
