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
    }
}
