/*
 * Tests each PDF job of Pdfs by filling the static Persistencia lists, mostly through the Muestras
 * samples, then pointing SaveFileDialog.Ruta at a new file, running the job and reading the
 * written PDF back with PdfPig. The constructor copies the templates into a temporary folder and
 * makes it the current directory. It also clears the recorded messages and both stored procedures,
 * and Dispose undoes all of it, because this state is static and would otherwise carry over
 * between tests. Whole-page text is checked with Contains. Short codes that could sit inside
 * longer text are checked as separate words through Palabra. The last test runs every job on empty
 * data and checks the message each one shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App_Escritorio.Clases;
using Microsoft.Win32;
using UglyToad.PdfPig;
using Xunit;
using MessageBox = System.Windows.MessageBox;

namespace App_Escritorio.Tests
{
    /// <summary>
    /// Every PDF job of Pdfs.cs fills the templates of src/Templates and writes, through the SaveFileDialog
    /// double, a PDF whose pages carry the values entered.
    /// </summary>
    public class PdfsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and its
        /// generated files never collide.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "avis-pdfs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The current directory is process-wide, so it is saved here for Dispose to put back.
        /// </summary>
        private readonly string anterior = Environment.CurrentDirectory;
        private readonly Pdfs pdfs = new Pdfs();

        public PdfsTests()
        {
            // Pdfs.cs opens @"Templates\X.pdf" from the current directory: a file of that literal name off Windows.
            Directory.CreateDirectory(Path.Combine(carpeta, "Templates"));
            // Only the .pdf files of the Templates folder next to the test assembly are copied.
            foreach (var plantilla in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Templates"), "*.pdf"))
            {
                // A second Path.Combine would make a subfolder off Windows, so the backslash is
                // concatenated to keep it inside the file name that the jobs open.
                File.Copy(plantilla, Path.Combine(carpeta, "Templates\\" + Path.GetFileName(plantilla)));
            }

            // This must come after the copy, since the jobs resolve their template paths relative
            // to this directory.
            Environment.CurrentDirectory = carpeta;
            // MessageBox.Textos keeps every message the code shows, and the tests read it to see
            // which messages a job raised.
            MessageBox.Textos.Clear();
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
        }

        public void Dispose()
        {
            // The directory is restored before the folder is deleted, because on Windows a folder
            // that is still the current directory cannot be removed.
            Environment.CurrentDirectory = anterior;
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
            // Clearing the path keeps a later test from writing into or reading from a folder that
            // no longer exists.
            SaveFileDialog.Ruta = null;
            Directory.Delete(carpeta, true);
        }

        /// <summary>Runs a job saving into a new file; returns the text of each page.</summary>
        private string[] Generar(Action trabajo)
        {
            // Each call picks a new random name, so every run writes a fresh file. Ruta keeps
            // pointing at it afterwards, which lets Palabra reopen the same file.
            SaveFileDialog.Ruta = Path.Combine(carpeta, Guid.NewGuid().ToString("N") + ".pdf");
            trabajo();
            using (var documento = PdfDocument.Open(SaveFileDialog.Ruta))
            {
                return documento.GetPages().Select(p => p.Text).ToArray();
            }
        }

        /// <summary>
        /// PdfPig numbers pages from 1 here. Matching whole words keeps one- or two-letter codes
        /// such as "O" or "PR" from matching inside longer text, as a substring check would.
        /// </summary>
        private static bool Palabra(string ruta, int pagina, string palabra)
        {
            using (var documento = PdfDocument.Open(ruta))
            {
                return documento.GetPage(pagina).GetWords().Any(w => w.Text == palabra);
            }
        }

        private static Clase_1A Legal1A()
        {
            return new Clase_1A
            {
                ObjetoSolicitud = "Concesión", TipoSistema = "Privado", TipoUsoFreq = "Comunitario", TipoServicio = "FM-SB",
                Ruc = "0991234567001", NombreEmpresa = "TRANSPORTES DEL LITORAL CÍA. LTDA.", ActividadEmpresa = "TRANSPORTE",
                ProvinciaEmpresa = "GUAYAS", CiudadEmpresa = "GUAYAQUIL", DireccionEmpresa = "AV. 9 DE OCTUBRE 100",
                TelefonoEmpresa = "042333444", CedulaRepresentanteLegal = "0912345678", NombresRepresentanteLegal = "MARÍA",
                ApellidoPaternoRepresentanteLegal = "ZAMBRANO", ApellidoMaternoRepresentanteLegal = "VERA",
                CargoRepresentante = "PRESIDENTA", MailRepresentante = "mzambrano@litoral.ec",
            };
        }

        /// <summary>
        /// Only the frequency changes between calls, so the pages of two stations can be told apart
        /// by it. The other values, such as "1986" and "0.85", are expected on every page.
        /// </summary>
        private static Clase15A Rni(string frecuencia)
        {
            return new Clase15A("30001", "PICHINCHA", "QUITO", "LA MARISCAL", "0°13'12.5\" S", "78°30'35.2\" W", frecuencia,
                "10", "2", "30", "1.1", "2.2", "3.3", "4.4", "5.5", "25", "19", "1986", "7.1", "7.2", "7.3", "7.4", "7.5",
                "0.81", "0.82", "0.83", "0.84", "0.85");
        }

        private static ClaseEstacionesFijas_9B Fija9B(int n)
        {
            // The number is padded to two digits, giving FIJA-01 to FIJA-40. This padding keeps
            // "FIJA-03" from also matching "FIJA-33".
            return new ClaseEstacionesFijas_9B("1", "FIJA-" + n.ToString("00"), "10", "30002", "", "", "", "A2", "", "0.5",
                "E2", "2", "1." + n, "", "");
        }

        /// <summary>
        /// Builds one central station, whose second argument is the count of fixed stations,
        /// together with that many FIJA-nn stations.
        /// </summary>
        private static Circuito9B Sistema9B(string numero, int fijas)
        {
            return new Circuito9B
            {
                Lista9B = new List<Clase_9B> { new Clase_9B(numero, fijas.ToString(), "5470-5725", "OFDM", "CENTRAL-" + numero,
                    "10", "30001", "", "", "", "A1", "", "0.5", "E1", "1") },
                ListaEstacionesFijas9B = Enumerable.Range(1, fijas).Select(Fija9B).ToList(),
            };
        }

        /// <summary>The sample circuit in Símplex: its total leaves the 1 repeater out, 7 + 11 + 25 = 43.</summary>
        private static void Simplex()
        {
            // This changes the first circuit that Muestras.MovilTerrestre created, so it must be
            // called after that sample has been loaded.
            var circuito = Persistencia.Circuitos5A[0].Lista5A[0];
            circuito.ModoOperacion = "Símplex";
            circuito.NFijas = "7";
            circuito.NMoviles = "11";
            circuito.NPortatiles = "25";
        }

        [Fact]
        public void Rc1bLlevaLosDatosLegales()
        {
            Muestras.Mdba();

            var paginas = Generar(pdfs.PdfForm1B);

            var pagina = Assert.Single(paginas);
            foreach (var valor in new[] { "RADIOENLACES DEL NORTE S.A.", "1790012345001", "AV. AMAZONAS N34-12", "JUAN CARLOS PEREZ LOPEZ", "jperez@norte.ec" })
            {
                Assert.Contains(valor, pagina);
            }

            Assert.True(Palabra(SaveFileDialog.Ruta, 1, "PR"));
        }

        [Fact]
        public void Rc1aLlevaLosDatosLegalesYLosCodigos()
        {
            // RC-1A reads its data only from Lista1A, so no Muestras sample is needed here.
            Persistencia.Lista1A.Add(Legal1A());

            var pagina = Assert.Single(Generar(pdfs.PdfForm1A));

            Assert.Contains("TRANSPORTES DEL LITORAL CÍA. LTDA.", pagina);
            Assert.Contains("MARÍA ZAMBRANO VERA", pagina);
            Assert.Contains("mzambrano@litoral.ec", pagina);
            foreach (var codigo in new[] { "C", "PR", "CO", "SB" })
            {
                Assert.True(Palabra(SaveFileDialog.Ruta, 1, codigo), codigo);
            }
        }

        [Fact]
        public void FoDre01ConNueveEstructurasLlenaTresPaginas()
        {
            Muestras.Mdba();
            Persistencia.Lista2A.Clear();
            // Structures 30001 to 30009 have latitude degree n. Three fit on a page, so page p
            // holds structures 3p+1 to 3p+3; for example, page index 1 holds NODO 4, 5 and 6.
            Persistencia.Lista2A.AddRange(Enumerable.Range(1, 9).Select(n => Muestras.Estructura("3000" + n, n.ToString(), "NODO " + n)));

            var paginas = Generar(pdfs.PdfForm2A);

            Assert.Equal(3, paginas.Length);
            for (int p = 0; p < 3; p++)
            {
                Assert.Contains("RADIOENLACES DEL NORTE S.A.", paginas[p]);
                for (int n = 1; n <= 9; n++)
                {
                    Assert.Equal(n > 3 * p && n <= 3 * p + 3, paginas[p].Contains("LA MARISCAL;NODO " + n));
                }
            }

            // The ninth structure, with degree 9, is expected on the last page.
            Assert.Contains("9°13'12.5\"S", paginas[2]);
        }

        [Fact]
        public void FoDre02ConDieciochoAntenasLlenaTresPaginas()
        {
            Muestras.Mdba();
            Persistencia.Lista3A.Clear();
            // Eighteen antennas at six per page make three pages. Page index 2 holds ANT-13 to
            // ANT-18.
            Persistencia.Lista3A.AddRange(Enumerable.Range(1, 18).Select(n => Muestras.Antena("ANT-" + n.ToString("00"))));

            var paginas = Generar(pdfs.PdfForm3A);

            Assert.Equal(3, paginas.Length);
            for (int p = 0; p < 3; p++)
            {
                Assert.Contains("UBIQUITI", paginas[p]);
                for (int n = 1; n <= 18; n++)
                {
                    Assert.Equal(n > 6 * p && n <= 6 * p + 6, paginas[p].Contains("ANT-" + n.ToString("00")));
                }
            }

            Assert.True(Palabra(SaveFileDialog.Ruta, 3, "18"));
        }

        [Fact]
        public void FoDre04LlevaCadaEquipo()
        {
            Muestras.Mdba();
            // This adds a repeater next to the sample's fixed equipment EQ-FX-0003, and both are
            // expected on the single page.
            var repetidora = Muestras.Equipo("3", "Repetidora", "E3");
            repetidora.Codigo = "EQ-RP-0009";
            repetidora.Modulacion = "DSSS";
            Persistencia.Lista4A.Add(repetidora);

            var pagina = Assert.Single(Generar(pdfs.PdfForm4A));

            foreach (var valor in new[] { "EQ-FX-0003", "EQ-RP-0009", "Repetidora", "ROCKET M5", "OFDM", "DSSS", "-94" })
            {
                Assert.Contains(valor, pagina);
            }
        }

        [Fact]
        public void FoDre05ConUnCircuitoSimplexLlevaModoYTotal()
        {
            Muestras.MovilTerrestre();
            Simplex();
            // The second circuit has no stations, and its last four arguments sum to 2 + 30 + 40 +
            // 50 = 122, the total expected on page 2. Each circuit fills its own page.
            Persistencia.Circuitos5A.Add(new Circuito5A
            {
                Lista5A = new List<Clase_5A> { new Clase_5A("2", "Semidúplex", "UHF", "450.5", "455.5", "16", "40", "11K0F3E",
                    "GUAYAS", "DAULE", "2", "30", "40", "50") },
                ListaRepetidoras5A = new List<Repetidoras_5A>(),
                ListaFijas5A = new List<Fijas_5A>(),
                ListaMoviles5A = new List<Moviles_5A>(),
                ListaPortatiles5A = new List<Portatiles_5A>(),
            });

            var paginas = Generar(pdfs.PdfForm5A);

            Assert.Equal(2, paginas.Length);
            foreach (var valor in new[] { "150.125", "16K0F3E", "REP-1", "FIJ-1", "MOV-1", "POR-1" })
            {
                Assert.Contains(valor, paginas[0]);
            }

            Assert.True(Palabra(SaveFileDialog.Ruta, 1, "SIM"));
            Assert.True(Palabra(SaveFileDialog.Ruta, 1, "43"));
            Assert.Contains("DAULE", paginas[1]);
            // The stations of the first circuit must not be repeated on the page of the second.
            Assert.DoesNotContain("REP-1", paginas[1]);
            Assert.True(Palabra(SaveFileDialog.Ruta, 2, "SEM"));
            Assert.True(Palabra(SaveFileDialog.Ruta, 2, "122"));
        }

        [Fact]
        public void FoDre10LlevaUnEnlacePorPagina()
        {
            Muestras.Mdba();
            // This link joins the sample's first link ENL-A/ENL-B, which is in 5470-5725, and each
            // link is expected on its own page.
            var segundo = new Clase_9A
            {
                NEnlace = "2", NDistanciaEnlace = "3.75", BandaFrecuencia = "2400-2483.5", TipoOperacion = "TDMA",
                Indicativo1 = "ENL-C", Indicativo2 = "ENL-D", EquipoUtilizado1 = "E1", EquipoUtilizado2 = "E2",
            };
            Persistencia.Lista9A.Add(segundo);

            var paginas = Generar(pdfs.PdfForm9A);

            Assert.Equal(2, paginas.Length);
            Assert.Contains("ENL-A", paginas[0]);
            Assert.Contains("ENL-B", paginas[0]);
            Assert.Contains("5470-5725", paginas[0]);
            Assert.True(Palabra(SaveFileDialog.Ruta, 1, "O"));
            Assert.Contains("ENL-D", paginas[1]);
            Assert.Contains("2400-2483.5", paginas[1]);
            Assert.DoesNotContain("ENL-A", paginas[1]);
            Assert.True(Palabra(SaveFileDialog.Ruta, 2, "T"));
        }

        [Fact]
        public void FoDre11ReparteLasEstacionesFijasEnSusPaginas()
        {
            // Forty stations fill a first page of 32 and a continuation page of 8. Two stations
            // fit on one page, and thirteen take one longer page: 2 + 1 + 1 = 4 pages.
            Persistencia.Circuito9B.Add(Sistema9B("1", 40));
            Persistencia.Circuito9B.Add(Sistema9B("2", 2));
            Persistencia.Circuito9B.Add(Sistema9B("3", 13));

            var paginas = Generar(pdfs.PdfForm9B);

            Assert.Equal(4, paginas.Length);
            Assert.Contains("CENTRAL-1", paginas[0]);
            Assert.Contains("FIJA-01", paginas[0]);
            Assert.Contains("FIJA-32", paginas[0]);
            Assert.DoesNotContain("FIJA-33", paginas[0]);
            Assert.Contains("FIJA-33", paginas[1]);
            Assert.Contains("FIJA-40", paginas[1]);
            Assert.DoesNotContain("FIJA-01", paginas[1]);
            Assert.Contains("CENTRAL-2", paginas[2]);
            Assert.Contains("FIJA-02", paginas[2]);
            Assert.DoesNotContain("FIJA-03", paginas[2]);
            // Thirteen fixed stations do not fit the first form: they go on the longer one.
            Assert.Contains("CENTRAL-3", paginas[3]);
            Assert.Contains("FIJA-13", paginas[3]);
        }

        [Fact]
        public void FoDre16LlevaUnaEstacionPorPagina()
        {
            Muestras.Mdba();
            // Two stations give one page each, and both pages repeat the legal and location data.
            Persistencia.Lista15A.Add(Rni("5500"));
            Persistencia.Lista15A.Add(Rni("2450"));

            var paginas = Generar(pdfs.PdfForm15A);

            Assert.Equal(2, paginas.Length);
            Assert.Contains("5500", paginas[0]);
            Assert.Contains("2450", paginas[1]);
            Assert.DoesNotContain("5500", paginas[1]);
            foreach (var pagina in paginas)
            {
                Assert.Contains("RADIOENLACES DEL NORTE S.A.", pagina);
                Assert.Contains("0°13'12.5\" S", pagina);
                Assert.Contains("1986", pagina);
                Assert.Contains("0.85", pagina);
            }
        }

        [Fact]
        public void TodosJuntaLosFormulariosMdbaConSusValores()
        {
            Muestras.Mdba();
            // These two structures join the sample's two, and four exceed the three per page, so
            // FO-DRE-01 takes two pages. The fourth structure, NODO 30004, lands alone on the
            // second page.
            Persistencia.Lista2A.AddRange(new[] { "30003", "30004" }.Select(r => Muestras.Estructura(r, "4", "NODO " + r)));
            Persistencia.Circuito9B.Add(Sistema9B("9", 3));
            Persistencia.Lista15A.Add(Rni("5500"));

            // Each expected value below comes from a different form, in the page order the
            // combined job writes.
            var paginas = Generar(pdfs.Todos);

            // 1B, 2A (two pages), 3A, 4A, 9A, 9B, 15A
            Assert.Equal(8, paginas.Length);
            var esperado = new[] { "1790012345001", "NODO NORTE", "NODO 30004", "AM-5G19", "EQ-FX-0003", "ENL-B", "FIJA-03", "5500" };
            for (int i = 0; i < paginas.Length; i++)
            {
                Assert.Contains(esperado[i], paginas[i]);
            }

            Assert.DoesNotContain("NODO NORTE", paginas[2]);
            // No message means the combined job found data for every form.
            Assert.Empty(MessageBox.Textos);
        }

        [Fact]
        public void TodosMtJuntaLosFormulariosMovilTerrestreConSusValores()
        {
            Muestras.MovilTerrestre();
            // This replaces the sample's legal entry, so the page checks below follow Legal1A.
            Persistencia.Lista1A[0] = Legal1A();
            Simplex();
            Persistencia.Lista15A.Add(Rni("148.5"));

            var paginas = Generar(pdfs.TodosMt);

            // 1A, 2A, 3A, 4A, 5A, 15A
            Assert.Equal(6, paginas.Length);
            var esperado = new[] { "TRANSPORTES DEL LITORAL CÍA. LTDA.", "NODO SUR", "AM-5G19", "ROCKET M5", "155.125", "148.5" };
            for (int i = 0; i < paginas.Length; i++)
            {
                Assert.Contains(esperado[i], paginas[i]);
            }

            Assert.True(Palabra(SaveFileDialog.Ruta, 1, "PR"));
            Assert.True(Palabra(SaveFileDialog.Ruta, 5, "SIM"));
            Assert.True(Palabra(SaveFileDialog.Ruta, 5, "43"));
            // In this mode the FO-DRE-16 page takes its company name from the RC-1A data, where
            // the MDBA run takes it from RC-1B.
            Assert.Contains("TRANSPORTES DEL LITORAL CÍA. LTDA.", paginas[5]);
            Assert.Empty(MessageBox.Textos);
        }

        [Fact]
        public void SinDatosCadaTrabajoPideLaInformacionYNoEscribe()
        {
            // All eleven jobs share one path, so any job that wrote would leave the file behind.
            SaveFileDialog.Ruta = Path.Combine(carpeta, "nada.pdf");

            foreach (var trabajo in new Action[] { pdfs.PdfForm1B, pdfs.PdfForm1A, pdfs.PdfForm2A, pdfs.PdfForm3A, pdfs.PdfForm4A,
                pdfs.PdfForm5A, pdfs.PdfForm9A, pdfs.PdfForm9B, pdfs.PdfForm15A, pdfs.Todos, pdfs.TodosMt })
            {
                trabajo();
            }

            // Each job raises one message, in the order the jobs ran: eight ask for form data,
            // FO-DRE-16 asks to be generated, and the two combined jobs share one message, for 8 +
            // 1 + 2 = 11.
            var faltan = new[] { "RC-1B", "RC-1A", "FO-DRE-01", "FO-DRE-02", "FO-DRE-04", "FO-DRE-05", "FO-DRE-10", "FO-DRE-11" };
            Assert.Equal(
                faltan.Select(f => "Ingrese Información en el Formulario " + f)
                    .Concat(new[] { "Genere el Formulario FO-DRE-16" })
                    .Concat(Enumerable.Repeat("Ingrese información en todos los Formularios y genere el FO-DRE-16", 2)),
                MessageBox.Textos);
            Assert.False(File.Exists(SaveFileDialog.Ruta));
        }
    }
}
