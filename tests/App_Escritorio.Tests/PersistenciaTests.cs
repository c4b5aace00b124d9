/*
 * Saves the MDBA and mobile-land procedures to a binary file, clears them, and reads them back,
 * checking values and Validar flags. It also checks that reading a file that is not a procedure
 * shows a message. Other tests check the power limit of ValidarPotencia by band, antenna gain and
 * the static Persistencia.pp flag, and the distance and elevation that Funciones computes between
 * two structures.
 */
using System.IO;
using App_Escritorio.Clases;
using Xunit;

namespace App_Escritorio.Tests
{
    public class PersistenciaTests
    {
        public PersistenciaTests()
        {
            Muestras.Cultura();
        }

        [Fact]
        public void TramiteMdbaGuardadoSeAbreConSusValoresYValidaciones()
        {
            Muestras.Mdba();
            // One flag is set to false so the round trip shows the file keeps each Validar value
            // rather than restoring a default.
            Persistencia.Lista3A[1].Validar = false;
            var ruta = Path.GetTempFileName();
            Persistencia.GuardarBinMdba(ruta);
            // Clearing before the read means every asserted value must come from the file.
            Persistencia.LimpiarMdba();

            Persistencia.LeerBinMdba(ruta);

            Assert.Equal("RADIOENLACES DEL NORTE S.A.", Persistencia.Lista1B[0].NombreEmpresa);
            Assert.True(Persistencia.Lista1B[0].Validar);
            Assert.Equal(new[] { "30001", "30002" }, Persistencia.Lista2A.ConvertAll(e => e.RegistroEstructura));
            Assert.Equal("12.5", Persistencia.Lista2A[1].SegundoLatitud);
            Assert.False(Persistencia.Lista3A[1].Validar);
            Assert.Equal("ROCKET M5", Persistencia.Lista4A[0].Modelo);
            Assert.Equal("30002", Persistencia.Lista9A[0].EstructuraAsociada2);
            Assert.True(Persistencia.Lista9A[0].Validar);
            File.Delete(ruta);
        }

        [Fact]
        public void TramiteMovilTerrestreGuardadoSeAbreConSuCircuito()
        {
            Muestras.MovilTerrestre();
            var ruta = Path.GetTempFileName();
            Persistencia.GuardarBinMovTerr(ruta);
            Persistencia.LimpiarMt();

            Persistencia.LeerBinMovTerr(ruta);

            var circuito = Persistencia.Circuitos5A[0];
            Assert.Equal("Semidúplex", circuito.Lista5A[0].ModoOperacion);
            Assert.True(circuito.Lista5A[0].Validar);
            Assert.Equal("REP-1", circuito.ListaRepetidoras5A[0].IndicativoRepetidora);
            Assert.Equal("30002", circuito.ListaFijas5A[0].EstructuraAsociadaFija);
            Assert.Equal("MOV-1", circuito.ListaMoviles5A[0].IndicativoMovil);
            Assert.Equal("4", circuito.ListaPortatiles5A[0].Eqp_id);
            // The mobile-land file also carries the two sample structures.
            Assert.Equal(2, Persistencia.Lista2A.Count);
            File.Delete(ruta);
        }

        [Fact]
        public void AbrirUnArchivoQueNoEsUnTramiteLoAvisa()
        {
            var ruta = Path.GetTempFileName();
            File.WriteAllText(ruta, "no es un trámite");
            // The constructor does not clear the message log, so it is cleared here.
            System.Windows.MessageBox.Textos.Clear();

            Persistencia.LeerBinMdba(ruta);

            Assert.Contains("vuelva a cargar el trámite", System.Windows.MessageBox.Textos);
            File.Delete(ruta);
        }

        [Fact]
        public void PotenciaMaximaSegunBandaYGanancia()
        {
            var potencia = new ValidarPotencia();
            // pp is static, so it is set explicitly before the first checks and reset to false at
            // the end of the test.
            Persistencia.pp = false;
            // At 6 dBi, 5150-5250 allows 50 mW and 5470-5725 allows 250 mW, with no reduction.
            Assert.Equal(50, potencia.Calcular("5150-5250", 6m), 6);
            Assert.Equal(250, potencia.Calcular("5470-5725", 2m), 6);
            // Above 6 dBi the limit drops 1 dB for each dB: 9 dBi → 1000 mW less 3 dB.
            Assert.Equal(1000 * System.Math.Pow(10, -0.3), potencia.Calcular("2400-2483.5", 9m), 6);
            Assert.Equal(1000 * System.Math.Pow(10, -0.3), potencia.Calcular("5725-5850", 9m), 6);

            // Point to point: 2400-2483.5 drops 1 dB for each 3 dB, 5725-5850 does not drop.
            Persistencia.pp = true;
            // 9 dBi is 3 dB over 6, so the limit drops 1 dB: 1000 × 10^-0.1 ≈ 794.3 mW.
            Assert.Equal(1000 * System.Math.Pow(10, -0.1), potencia.Calcular("2400-2483.5", 9m), 6);
            Assert.Equal(1000, potencia.Calcular("5725-5850", 30m), 6);
            // With pp set, 5250-5350 still drops 1 dB for each dB: 250 mW less 3 dB.
            Assert.Equal(250 * System.Math.Pow(10, -0.3), potencia.Calcular("5250-5350", 9m), 6);
            Persistencia.pp = false;
        }

        [Fact]
        public void BandaDesconocidaNoFijaLimite()
        {
            // An empty or unknown band gives positive infinity, so no power limit applies.
            Assert.True(double.IsPositiveInfinity(new ValidarPotencia().Calcular("", 2m)));
            Assert.True(double.IsPositiveInfinity(new ValidarPotencia().Calcular("VHF", 12m)));
        }

        [Fact]
        public void DistanciaYElevacionEntreDosEstructuras()
        {
            // One degree of latitude apart on the same meridian: the code's radius over its 57.3°/rad.
            var norte = Muestras.Estructura("1", "0", "A");
            var sur = Muestras.Estructura("2", "1", "B");

            // 111.218 = 6373 km radius over 57.3 degrees per radian, and a structure measured
            // against itself gives 0.
            Assert.Equal(111.218, new Funciones().CalcularDistancias(norte, sur), 3);
            Assert.Equal(0, new Funciones().CalcularDistancias(norte, norte), 3);

            // 2300 + 44 m looking at 2800 + 25 m over 71.561 km: atan(-481 m / 71561 m) in degrees.
            Persistencia.LimpiarMdba();
            // After the clear, only these two antennas exist, and Elevacion finds them by their
            // names A1 and A2.
            Persistencia.Lista3A.AddRange(new[] { Muestras.Antena("A1"), Muestras.Antena("A2") });
            Persistencia.Lista3A[0].Altura = "44";
            Persistencia.Lista3A[1].Altura = "25";
            norte.AlturaEstructura = "2300";
            sur.AlturaEstructura = "2800";
            // 2344 − 2825 = −481 m, and atan(−481 / 71561) × 57.3 ≈ −0.3851. The comparison has no
            // precision argument, so Elevacion must itself return the value rounded to −0.385.
            Assert.Equal(-0.385, new Funciones().Elevacion(71.561, norte, sur, "A1", "A2"));
        }
    }
}
