using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using App_Escritorio.Clases;

namespace App_Escritorio.Tests
{
    /// <summary>Small trámites put into Persistencia as the form windows leave them.</summary>
    internal static class Muestras
    {
        /// <summary>The culture MainWindow sets: es-EC with a comma as the decimal separator.</summary>
        public static void Cultura()
        {
            var cultura = new CultureInfo("es-EC");
            cultura.NumberFormat.NumberDecimalSeparator = ",";
            cultura.NumberFormat.CurrencyDecimalSeparator = ",";
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        public static Clase_2A Estructura(string registro, string grados, string nodo)
        {
            return new Clase_2A("", "", "", "Torre Autosoportada", "2850", "PICHINCHA", "QUITO", "QUITO", "LA MARISCAL",
                nodo, grados, "13", "12.5", "S", "78", "30", "35.2", registro, "EST" + registro) { Validar = true };
        }

        public static Clase_3A Antena(string codigo)
        {
            return new Clase_3A(codigo, "", "7003", "UBIQUITI", "AM-5G19", "5470-5725", "Panel", "50",
                "Vertical", "19 dbi", "0.5", "120", "2", "30") { Validar = true };
        }

        public static Clase_4A Equipo(string eqpId, string tipo, string numero)
        {
            return new Clase_4A(eqpId, tipo, "EQ-FX-0003", numero, "UBIQUITI", "ROCKET M5", "20", "0", "OFDM", "150",
                "1", "5470-5725", "-94", "0") { Validar = true };
        }

        /// <summary>Common parts of both kinds: two structures, two antennas, two equipments.</summary>
        public static void Tecnica()
        {
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
            Persistencia.Lista2A.AddRange(new[] { Estructura("30001", "0", "NODO NORTE"), Estructura("30002", "1", "NODO SUR") });
            Persistencia.Lista3A.AddRange(new[] { Antena("A1"), Antena("A2") });
            Persistencia.Lista4A.AddRange(new[] { Equipo("1", "Fija", "E1"), Equipo("2", "Fija", "E2") });
        }

        public static void Mdba()
        {
            Tecnica();
            Persistencia.Lista1B.Add(new Clase_1B("", "", "", "Registro", "Privado", "1790012345001", "TELECOMUNICACIONES",
                "RADIOENLACES DEL NORTE S.A.", "PICHINCHA", "QUITO", "AV. AMAZONAS N34-12", "022555111", "info@norte.ec",
                "1712345678", "JUAN CARLOS", "PEREZ", "LOPEZ", "GERENTE", "jperez@norte.ec", "TR-2019-000123", "2019-05-15", "")
                { Validar = true });
            Persistencia.Lista9A.Add(new Clase_9A("1", "111.218", "5470-5725", "OFDM", "1", "ENL-A", "10", "30001", "", "", "",
                "A1", "", "0.5", "E1", "1", "ENL-B", "20", "30002", "", "", "", "A2", "", "0.5", "E2", "2") { Validar = true });
        }

        public static void MovilTerrestre()
        {
            Tecnica();
            Persistencia.Lista1A.Add(new Clase_1A());
            Persistencia.Circuitos5A.Add(new Circuito5A
            {
                Lista5A = new List<Clase_5A> { new Clase_5A("1", "Semidúplex", "VHF", "150.125", "155.125", "16", "25", "16K0F3E",
                    "PICHINCHA", "QUITO", "1", "1", "1", "1") { Validar = true } },
                ListaRepetidoras5A = new List<Repetidoras_5A> { new Repetidoras_5A("REP-1", "10", "30001", "", "", "", "A1", "", "", "30", "E1", "1") },
                ListaFijas5A = new List<Fijas_5A> { new Fijas_5A("FIJ-1", "10", "30002", "", "", "", "A2", "", "", "E2", "2") },
                ListaMoviles5A = new List<Moviles_5A> { new Moviles_5A("MOV-1", "5", "", "", "E1", "3") },
                ListaPortatiles5A = new List<Portatiles_5A> { new Portatiles_5A("POR-1", "2", "E2", "4") },
            });
        }

        /// <summary>
        /// Mdba() with the ids the service and the forms give (9A: eqp 250000/250001, leq 150000; 9B: eqp 1022431
        /// for the central, 1022631 on for the fixed stations, leq 2768860 on), the four kinds of structure, and one
        /// 9B system in 2400-2483.5 whose central reaches two fixed stations on structures, antennas and equipment
        /// of its own.
        /// </summary>
        public static void MdbaConSistema9B()
        {
            Mdba();
            Persistencia.Lista1B[0].IdConsecionario = "1001";
            Persistencia.Lista2A.AddRange(new[] { Estructura("30003", "2", "NODO CENTRAL"), Estructura("30004", "3", "NODO ESTE"), Estructura("30005", "4", "NODO OESTE") });
            Persistencia.Lista3A.AddRange(new[] { Antena("A3"), Antena("A4"), Antena("A5") });
            Persistencia.Lista4A.AddRange(new[] { Equipo("3", "Fija", "E3"), Equipo("4", "Fija", "E4"), Equipo("5", "Fija", "E5") });
            var tipos = new[] { "Torre Autosoportada", "Torre no Autosoportada", "Mástil", "Empotramiento en una Edificación", "Torre Autosoportada" };
            for (var i = 0; i < 5; i++)
            {
                Persistencia.Lista2A[i].IdEstructura = "400" + i;
                Persistencia.Lista2A[i].SidId = "500" + i;
                Persistencia.Lista2A[i].TcsId = "600" + i;
                Persistencia.Lista2A[i].TipoEstructura = tipos[i];
                Persistencia.Lista3A[i].IdMarca = i < 2 ? "7003" : "7201";
                if (i < 2) continue;
                Persistencia.Lista3A[i].EanIdent = "7201";
                Persistencia.Lista3A[i].RangoFrecuencias = "2400-2483.5";
                Persistencia.Lista4A[i].RangoOpeeracion = "2400-2483.5";
            }
            Persistencia.Lista9A[0] = new Clase_9A("1", "111.218", "5470-5725", "OFDM", "150000", "ENL-A", "A", "30001", "4000", "5000", "6000",
                "A1", "7003", "0.5", "E1", "250000", "ENL-B", "A", "30002", "4001", "5001", "6001", "A2", "7003", "0.4", "E2", "250001") { Validar = true };
            Persistencia.Circuito9B.Add(new Circuito9B
            {
                Lista9B = new List<Clase_9B> { new Clase_9B("1", "2", "2400-2483.5", "TDMA", "FC", "A", "30003", "4002", "5002", "6002",
                    "A3", "7201", "0.3", "E3", "1022431") { Validar = true } },
                ListaEstacionesFijas9B = new List<ClaseEstacionesFijas_9B>
                {
                    new ClaseEstacionesFijas_9B("2768860", "FIJ-1", "A", "30004", "4003", "5003", "6003", "A4", "7201", "0.2", "E4", "1022631", "111.2", "30003", "A3"),
                    new ClaseEstacionesFijas_9B("2768861", "FIJ-2", "A", "30005", "4004", "5004", "6004", "A5", "7201", "0.1", "E5", "1022632", "222.4", "30003", "A3"),
                },
            });
        }

        /// <summary>
        /// An MT trámite with two circuits, each with a repeater on 30001, a fixed station on 30002, a mobile and its
        /// own portables (E4 in circuit 1, E5 in circuit 2). Structures carry the service's ids, and 30001 was entered
        /// twice. Eqp_id run on across circuits from 10431, one per station of any kind, as one Funciones numbers them
        /// in CrearEstructuraVaciaMt; the repeater's and the fixed station's are the keys AsignarRepetidoras and
        /// AsignarFijas join on.
        /// </summary>
        public static void MovilTerrestreDosCircuitos(string servicio, string modo)
        {
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
            Persistencia.Lista1A.Add(new Clase_1A { IdConsecionario = "5001", ObjetoSolicitud = "Concesión", TipoUsoFreq = "Comunitario",
                TipoSistema = "Privado", TipoServicio = servicio, NombreEmpresa = "FLOTA ANDINA S.A." });
            Persistencia.Lista2A.AddRange(new[] { Sitio("30001", "Mástil"), Sitio("30001", "Mástil"), Sitio("30002", "Torre Autosoportada") });
            Persistencia.Lista3A.AddRange(new[] { Antena("A1"), Antena("A2"), Antena("A3") });
            Persistencia.Lista4A.AddRange(new[] { Equipo("1", "Repetidor", "E1"), Equipo("2", "Fija", "E2"), Equipo("3", "Móvil", "E3"),
                Equipo("4", "Portátil", "E4"), Equipo("5", "Portátil", "E5") });
            Persistencia.Lista4A[3].Codigo = "PT-4";
            Persistencia.Lista4A[4].Codigo = "PT-5";
            Persistencia.Circuitos5A.Add(Circuito("1", modo, "150.125", "155.125", 10431, "E4", 2));
            Persistencia.Circuitos5A.Add(Circuito("2", modo, "160.5", "165.5", 10436, "E5", 1));
        }

        /// <summary>A structure as the service returns it: AD, SID and TCS ids 8, 7 and 6 followed by its registro.</summary>
        public static Clase_2A Sitio(string registro, string tipo)
        {
            var sitio = Estructura(registro, "0", "NODO " + registro);
            sitio.IdEstructura = "8" + registro;
            sitio.SidId = "7" + registro;
            sitio.TcsId = "6" + registro;
            sitio.TipoEstructura = tipo;
            return sitio;
        }

        /// <summary>One 5A circuit (1 repeater, 1 fixed, 1 mobile, the given portables), its Eqp_id from eqp on.</summary>
        public static Circuito5A Circuito(string numero, string modo, string tx, string rx, int eqp, string portatil, int portatiles)
        {
            var circuito = new Circuito5A
            {
                Lista5A = new List<Clase_5A> { new Clase_5A(numero, modo, "VHF", tx, rx, "12.5", "25", "11K0F3E", "PICHINCHA", "QUITO",
                    "1", "1", "1", portatiles.ToString()) { Validar = true } },
                ListaRepetidoras5A = new List<Repetidoras_5A> { new Repetidoras_5A("R1", "10", "30001", "830001", "730001", "630001",
                    "A1", "", "", "30", "E1", eqp.ToString()) },
                ListaFijas5A = new List<Fijas_5A> { new Fijas_5A("F1", "10", "30002", "830002", "730002", "630002", "A2", "", "", "E2",
                    (eqp + 1).ToString()) },
                ListaMoviles5A = new List<Moviles_5A> { new Moviles_5A("M1", "5", "A3", "", "E3", (eqp + 2).ToString()) },
                ListaPortatiles5A = new List<Portatiles_5A>(),
            };
            for (var i = 0; i < portatiles; i++)
            {
                circuito.ListaPortatiles5A.Add(new Portatiles_5A("P" + (i + 1), "2", portatil, (eqp + 3 + i).ToString()));
            }
            return circuito;
        }
    }
}
