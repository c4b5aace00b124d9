/*
 * Checks two helpers. Hash.CalcularHash must give the same uppercase hex MD5 for a string and for
 * a file holding that string, accented text included. Locacion must return cantons and parishes by
 * province and canton index, and Ordenar must sort names. The assembly attribute turns off
 * parallel runs for every test class, since the XML tests fill the static Persistencia lists that
 * the other classes also read.
 */
using System.IO;
using App_Escritorio.Clases;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App_Escritorio.Tests
{
    public class HashLocacionTests
    {
        [Fact]
        public void Md5DeCadenaYDeArchivoCoinciden()
        {
            var calculo = new Hash.CalcularHash();
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", calculo.CalcularCadenaHash("abc", Hash.EnumAlgoritmoHashs.MD5));

            // GetTempFileName creates an empty file that WriteAllText overwrites. The same path is
            // reused for the accented text below and deleted at the end.
            var ruta = Path.GetTempFileName();
            File.WriteAllText(ruta, "abc");
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", calculo.CalcularArchivoHash(ruta, Hash.EnumAlgoritmoHashs.MD5));
            // Accented text hashes as the UTF-8 the XML files are written in.
            File.WriteAllText(ruta, "Trámite Móvil");
            Assert.Equal(calculo.CalcularArchivoHash(ruta, Hash.EnumAlgoritmoHashs.MD5), calculo.CalcularCadenaHash("Trámite Móvil", Hash.EnumAlgoritmoHashs.MD5));
            File.Delete(ruta);
        }

        [Fact]
        public void CantonesYParroquiasPorIndice()
        {
            var locacion = new Locacion();
            // Cantones(0)[0] is the first canton of province 0. Parroquias takes the province
            // index, then the canton index within that province.
            Assert.Equal("CAMILO PONCE ENRIQUEZ", locacion.Cantones(0)[0]);
            Assert.Contains("BAÑOS", locacion.Parroquias(0, 2));
            // Azuay/El Pan, Morona Santiago/Indanza and Tiwintza offer their own parishes.
            Assert.Equal(new[] { "EL PAN", "SAN VICENTE" }, locacion.Parroquias(0, 3));
            Assert.Contains("INDANZA", locacion.Parroquias(14, 3));
            Assert.DoesNotContain("MOCACHE", locacion.Parroquias(14, 3));
            Assert.Equal(new[] { "SANTIAGO", "SAN JOSÉ DE MORONA" }, locacion.Parroquias(14, 12));
            // Index 24 yields empty collections from both calls instead of throwing.
            Assert.Empty(locacion.Cantones(24));
            Assert.Empty(locacion.Parroquias(24, 0));
        }

        [Fact]
        public void OrdenarDejaLasCadenasEnOrden()
        {
            var ordenadas = new Locacion().Ordenar(new[] { "PAUTE", "CUENCA", "OÑA", "EL PAN" });
            // The result is a new ascending sequence. Here the first letters alone decide, so OÑA
            // lands between EL PAN and PAUTE.
            Assert.Equal(new[] { "CUENCA", "EL PAN", "OÑA", "PAUTE" }, ordenadas);
        }
    }
}
