/*
 * Prints land mobile trámites as XML one circuit at a time and checks each table. The RC-15A steps
 * first run on one Funciones over the two-circuit sample from Muestras plus a third circuit built
 * here. The theory covers an FM-SB semiduplex concession through XML_MT and an MA-RU simplex
 * temporary-frequency case through XML_Aeronautico, each with its expected category, network type
 * and period unit. Two facts also check the RC-1A window's XAML choices against the codes
 * Funciones returns, and the structure letters and decimal coordinates behind SITE_DATA.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using App_Escritorio.Clases;
using Xunit;

namespace App_Escritorio.Tests
{
    public class MovilTerrestreXmlTests
    {
        /// <summary>
        /// A new instance per test means every test runs under the comma culture.
        /// </summary>
        public MovilTerrestreXmlTests()
        {
            Muestras.Cultura();
        }

        /// <summary>
        /// The RC-15A steps (Limpiar, Crear MFT, Llenar MFT on one Funciones), then one XML per circuit: XML_Aeronautico
        /// for MA-RU, XML_MT otherwise.
        /// </summary>
        [Theory]
        [InlineData("FM-SB", "Semidúplex", "NA", "Concesión", "6", "")]
        [InlineData("MA-RU", "Símplex", "Simplex", "Frecuencias Temporales", "1", "1")]
        public void CadaCircuitoSaleConSusIdsEstacionesYFrecuencias(string servicio, string modo, string tipoRed, string objeto, string categoria, string unidad)
        {
            Muestras.MovilTerrestreDosCircuitos(servicio, modo);
            Persistencia.Lista1A[0].ObjetoSolicitud = objeto;
            // A third circuit: its only mobile-kind station is one mobile, and a second fixed station stands on the repeater's structure.
            var tercero = Muestras.Circuito("3", modo, "170.5", "175.5", 10440, "E5", 0);
            tercero.Lista5A[0].NFijas = "2";
            // The second fixed station reuses 30001's address, site and TCS ids, which is why its
            // site row shows 630001 named FIJA- 02. It takes eqp 10442.
            tercero.ListaFijas5A.Add(new Fijas_5A("F2", "10", "30001", "830001", "730001", "630001", "A1", "", "", "E2", "10442"));
            // The mobile moves to 10443 because Circuito gave it eqp + 2 = 10442, which the second
            // fixed station now holds.
            tercero.ListaMoviles5A[0].Eqp_id = "10443";
            Persistencia.Circuitos5A.Add(tercero);
            var ayuda = new Funciones();
            // These id lists are static and keep entries from other tests, so they are emptied
            // before the assignment steps fill them.
            Persistencia.AsociacionIds.Clear();
            Persistencia.CircuitosIds5A.Clear();
            ayuda.CrearCircuitosMt();
            ayuda.AsignarRepetidoras();
            ayuda.AsignarFijas();
            ayuda.AsignarMoviles();
            ayuda.AsignarPortatiles();

            var esperados = new[]
            {
                new { Tx = "150125000", Rx = "155125000",
                    Equipos = new[] { "10431 RP EQ-FX-0003", "10432 FX EQ-FX-0003", "10433 MOBILE EQ-FX-0003", "10434 PT PT-4", "10435 PT PT-4" },
                    Sitios = new[] { "630001 REPETIDOR- 01", "630002 FIJA- 01", "652877 MOVIL- 001", "652878 PORTATIL- 001", "652879 PORTATIL- 002" } },
                new { Tx = "160500000", Rx = "165500000",
                    Equipos = new[] { "10436 RP EQ-FX-0003", "10437 FX EQ-FX-0003", "10438 MOBILE EQ-FX-0003", "10439 PT PT-5" },
                    Sitios = new[] { "630001 REPETIDOR- 01", "630002 FIJA- 01", "652882 MOVIL- 001", "652883 PORTATIL- 001" } },
                new { Tx = "170500000", Rx = "175500000",
                    Equipos = new[] { "10440 RP EQ-FX-0003", "10441 FX EQ-FX-0003", "10442 FX EQ-FX-0003", "10443 MOBILE EQ-FX-0003" },
                    Sitios = new[] { "630001 REPETIDOR- 01", "630002 FIJA- 01", "630001 FIJA- 02", "652887 MOVIL- 001" } },
            };
            // Picks the writer by service: MA-RU goes to XML_Aeronautico, anything else to XML_MT.
            // The polarization check at the end calls it again.
            void Imprimir(string ruta, int circuito)
            {
                if (Persistencia.Lista1A[0].TipoServicio == "MA-RU")
                {
                    new XML_Aeronautico().ImprimirFijoMovil(ruta, circuito);
                }
                else
                {
                    new XML_MT().ImprimirFijoMovil(ruta, circuito);
                }
            }
            for (var i = 0; i < 3; i++)
            {
                var ruta = Path.GetTempFileName();
                Imprimir(ruta, i);
                // The file is deleted right after loading, so the temp file is gone even if a
                // later assertion fails.
                var xml = XDocument.Load(ruta);
                File.Delete(ruta);

                var esperado = esperados[i];
                // AP_COMMENT_INTERN is the circuit number i + 1. AP_CATEGORY comes from the
                // request object: 6 for Concesión and 1 for Frecuencias Temporales in these rows.
                Assert.Equal(new[] { (i + 1) + " " + categoria }, Filas(xml, "APPLICATION", "AP_COMMENT_INTERN", "AP_CATEGORY"));
                Assert.Equal(new[] { "CO 1" }, Filas(xml, "LICENCE", "LI_PAY_CATEGORY", "LI_CAT"));
                // Joins every LI_PERIOD_UNIT value, so the expected empty string for the
                // concession needs that element absent or empty. The temporary case gives 1.
                Assert.Equal(unidad, string.Join(" ", xml.Root.Element("LICENCE").Elements("LI_PERIOD_UNIT").Select(u => u.Value)));
                Assert.Equal(new[] { tipoRed }, Filas(xml, "TEC_COMP_COMMON", "TCC_NW_SERVICE_TYPE"));
                // Structure 30001 is listed twice in Lista2A yet gives one address, so each
                // distinct structure appears once besides concessionaire 5001.
                Assert.Equal(new[] { "5001", "830001", "830002" }, Filas(xml, "ADDRESS", "AD_ID"));
                // 730001 is a Mástil, written M, and 730002 a Torre Autosoportada, written A.
                Assert.Equal(new[] { "730001 M", "730002 A" }, Filas(xml, "SITE_DATA", "SID_ID", "SID_LOC"));
                Assert.Equal(esperado.Sitios, Filas(xml, "TEC_COMP_SITE", "TCS_ID", "TCS_NAME"));
                // Every station site has its service class, the lone mobile of circuit 3 too.
                Assert.Equal(Filas(xml, "TEC_COMP_SITE", "TCS_ID").OrderBy(t => t), Filas(xml, "TEC_COMP_SRV_CLS", "TCS_TCS_ID").OrderBy(t => t));
                // Portables carry the Codigo set in Lista4A (PT-4 or PT-5), while the other
                // stations show EQ-FX-0003 from Equipo().
                Assert.Equal(esperado.Equipos, Filas(xml, "EQUIP_PHYSICAL", "EQP_ID", "EQP_EQUIP_TYPE", "EQP_EQUIP_IDENT"));
                // Repeater T/R, fixed T/R (twice in circuit 3), then the first mobile and its second frequency.
                var segundaFija = i == 2 ? new[] { "2400107 " + esperado.Rx, "2400108 " + esperado.Tx } : new string[0];
                // MHz become Hz, so 150.125 gives 150125000. The repeater lists Tx then Rx, and
                // each fixed station Rx then Tx. The mobile's entries 2394 and 2398 keep the same
                // ids in every circuit.
                Assert.Equal(new[] { "2400103 " + esperado.Tx, "2400104 " + esperado.Rx, "2400105 " + esperado.Rx, "2400106 " + esperado.Tx }
                    .Concat(segundaFija).Concat(new[] { "2394 " + esperado.Rx, "2398 " + esperado.Tx }), Filas(xml, "EQUIP_FREQ_LIST", "EFL_ID", "EFL_FREQ"));
            }

            // An antenna kept without its polarization stops the file with that error, for the window to show.
            Persistencia.Lista3A[0].Polarizacion = "";
            var cortado = Path.GetTempFileName();
            // Printing circuit 0 with the first antenna's polarization emptied must throw rather
            // than write the file. It reuses the Persistencia state left by the loop.
            Assert.ThrowsAny<ArgumentException>(() => Imprimir(cortado, 0));
            File.Delete(cortado);
        }

        /// <summary>Each RC-1A choice is one the XML codes know (through Funciones, as Pdfs does for the PDF).</summary>
        [Fact]
        public void LasOpcionesDelRc1ADanSusCodigos()
        {
            // The XAML x: namespace is needed to read each ComboBox's x:Name attribute.
            var x = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
            // Maps each ComboBox name to its items' Content in order, read from the window's XAML
            // file under src.
            var combos = XDocument.Load(Fuente("formulario-rc-1a.xaml")).Descendants().Where(e => e.Name.LocalName == "ComboBox")
                .ToDictionary(e => (string)e.Attribute(x + "Name"), e => e.Elements().Select(item => (string)item.Attribute("Content")).ToArray());
            // One empty Clase_1A gives Funciones a Lista1A[0] on which each choice is set before
            // its code is asked for.
            Persistencia.LimpiarMt();
            Persistencia.Lista1A.Add(new Clase_1A());
            var funciones = new Funciones();

            Assert.Equal(new[] { "Concesión", "Renovación", "Modificación", "Frecuencias Temporales" }, combos["cmbObjeto"]);
            Assert.Equal(new[] { "FM-RDV", "FM-SB", "FM-RA", "F-ER", "FMS-FS", "FM-TR", "MA-RU" }, combos["cmbServicio"]);
            // Each usage choice is set in turn and mapped, so the codes must come out in the
            // combo's order.
            Assert.Equal(new[] { "PRI", "CO", "XP", "RE", "SO" }, combos["cmbFrecuencias"].Select(uso =>
            {
                Persistencia.Lista1A[0].TipoUsoFreq = uso;
                return funciones.ValorUsoFrecuencias();
            }));
            Assert.Equal(new[] { "1", "2" }, combos["cmbTipoSistema"].Select(sistema =>
            {
                Persistencia.Lista1A[0].TipoSistema = sistema;
                return funciones.ValorTipoUsoMt();
            }));
        }

        /// <summary>SID_LOC and SID_LAT/SID_LONG of SITE_DATA come from these, under the comma culture.</summary>
        [Fact]
        public void FuncionesDaElCodigoYLasCoordenadasDeCadaEstructura()
        {
            Persistencia.LimpiarMt();
            // There is one structure per kind, all on 30001, so index i in Lista2A picks the kind
            // in this order.
            foreach (var tipo in new[] { "Mástil", "Torre Autosoportada", "Torre no Autosoportada", "Empotramiento en una Edificación" })
            {
                Persistencia.Lista2A.Add(Muestras.Sitio("30001", tipo));
            }
            var funciones = new Funciones();

            Assert.Equal(new[] { "M", "A", "N", "E" }, Enumerable.Range(0, 4).Select(funciones.ValorEstructura));
            // Sitio gives 0° 13' 12.5" S, and 13/60 + 12.5/3600 = 0.2201389, negative for south.
            // 78° 30' 35.2" gives -78.5097778. Both come back as doubles even under the comma
            // culture.
            Assert.Equal(-0.2201389, funciones.ConvertirLatitud(Persistencia.Lista2A[0]), 7);
            Assert.Equal(-78.5097778, funciones.ConvertirLongitud(Persistencia.Lista2A[0]), 7);
        }

        private static string[] Filas(XDocument xml, string tabla, params string[] campos)
        {
            // Returns one string per row, with the named fields joined by a space. A missing field
            // adds an empty part.
            return xml.Root.Elements(tabla).Select(fila => string.Join(" ", campos.Select(campo => (string)fila.Element(campo)))).ToArray();
        }

        private static string Fuente(string archivo)
        {
            var carpeta = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder until it finds a src folder holding the file.
            while (!File.Exists(Path.Combine(carpeta.FullName, "src", archivo)))
            {
                carpeta = carpeta.Parent;
            }
            return Path.Combine(carpeta.FullName, "src", archivo);
        }
    }
}
