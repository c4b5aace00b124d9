/*
 * Helpers for a desktop app that handles station, antenna and frequency data. They clean and
 * reformat text, map form choices to short codes, build lists of id records in Persistencia's
 * static lists, fill those records from form rows, pair transmitters with receivers, drop
 * duplicates, and compute coordinates, distances, azimuths and elevation angles. The id builders
 * (CrearCircuitos9B, CrearEstructuraVaciaMdba, CrearCircuitosMt) must run first. Next come the
 * Asignar and Asociar methods, which copy form data onto those records, mostly by matching Eqp_id.
 * Last come the two Enlazar methods, which cross-link T and R records. Many ids come from counters
 * in this instance's fields, so one Funciones object keeps numbering across calls while a new
 * object starts again from the same initial values.
 */
namespace App_Escritorio.Clases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Holds mutable counters and last-result fields, so an instance is meant to be reused across
    /// the id-building calls of one run rather than shared by concurrent callers.
    /// </summary>
    internal class Funciones
    {
        /// <summary>
        /// Starting values for the per-record id counters: each record built by
        /// CrearEstructuraVacia or CrearEstructuraVaciaMdba takes the current value and then the
        /// counter is incremented, so numbering continues from one circuit or link set to the next.
        /// </summary>
        private int eqId = 2076552;
        private int eflId = 2189377;
        private int eacId = 2146319;
        private int erxId = 1407835;
        private int etxId = 1436322;
        /// <summary>
        /// Set only by ValorFrecuenciaMdba and read back through FreqLo and FreqUp, so a caller
        /// must call that method before reading them.
        /// </summary>
        private long freqlo;
        private long frequp;
        private List<string> ids = new List<string>();
        /// <summary>
        /// Used only by CrearEstructuraVaciaMt, which advances eqpId and tcsId once per
        /// transmitter/receiver pair and once per portable or mobile record, so these two keep
        /// rising across circuits.
        /// </summary>
        private int eqpId = 10431;
        /// <summary>
        /// Last latitude and longitude produced by ConvertirLatitud and ConvertirLongitud.
        /// ConvertirLatitud returns the stored value when parsing fails, so a bad entry yields the
        /// previous point's latitude, or 0 on the first call.
        /// </summary>
        private double _dla;
        private double _dlo;
        private double _dlat;
        private int tcsId = 652875;

        /// <summary>
        /// Carries the band between circuits in the two AsociarEstructuras methods: when a
        /// circuit's first 9B row has a null band, the previous circuit's value is reused.
        /// </summary>
        private string _frecuencia;
        /// <summary>
        /// Used as degrees per radian (close to 180/π) by CalcularDistancias, which divides degree
        /// values by it.
        /// </summary>
        private const double Factor = 57.3;

        public long FreqLo
        {
            get
            {
                return this.freqlo;
            }
            set
            {
                this.freqlo = value;
            }
        }

        public long FreqUp
        {
            get
            {
                return this.frequp;
            }
            set
            {
                this.frequp = value;
            }
        }

        /// <summary>
        /// Drops every double quote, '[' and ']' and keeps all other characters in order. For
        /// example ["a","b"] becomes a,b. The result is built one character at a time, and a null
        /// input throws on texto.Length.
        /// </summary>
        public string RemoverCaracteres(string texto)
        {
            string q = "";
            for (int i = 0; i < texto.Length; i++)
            {
                if ((texto.Substring(i, 1) != "\"") && (texto.Substring(i, 1) != "["))
                {
                    if (texto.Substring(i, 1) != "]")
                    {
                        q = q + texto.Substring(i, 1);
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// Removes dots and spaces. For example "2483.5" gives "24835". ValorFrecuenciaMdba relies
        /// on this to count the significant digits of a band edge.
        /// </summary>
        public string QuitarPunto(string texto)
        {
            string q = "";
            for (int i = 0; i < texto.Length; i++)
            {
                if ((texto.Substring(i, 1) != ".") && (texto.Substring(i, 1) != " "))
                {
                    q = q + texto.Substring(i, 1);
                }
            }
            return q;
        }

        /// <summary>
        /// Inserts "-" plus cont in front of every dot, not just the last. For example ("foto.jpg",
        /// 3) gives "foto-3.jpg", and ("a.b.c", 1) gives "a-1.b-1.c".
        /// </summary>
        public string AsignarNombre(string texto, int cont)
        {
            string q = "";
            for (int i = 0; i < texto.Length; i++)
            {
                if (texto.Substring(i, 1) != ".")
                {
                    q += texto.Substring(i, 1);
                }
                else
                {
                    q = q + "-" + cont + ".";
                }
            }
            return q;
        }

        /// <summary>
        /// Same filtering as RemoverCaracteres but for braces: removes double quotes, '{' and '}'.
        /// </summary>
        public string LimpiarRuc(string texto)
        {
            string q = "";
            for (int i = 0; i < texto.Length; i++)
            {
                if ((texto.Substring(i, 1) != "\"") && (texto.Substring(i, 1) != "{"))
                {
                    if (texto.Substring(i, 1) != "}")
                    {
                        q = q + texto.Substring(i, 1);
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// Turns dots into commas first, so the dot test in the loop never matches and only spaces
        /// are removed. For example "12.5 " gives "12,5". ConvertirLatitud and ConvertirLongitud
        /// pass the result to double.Parse, which reads the comma by the current culture's rules.
        /// </summary>
        public string ReemplazarCaracteres(string texto)
        {
            string temp = texto.Replace(".", ",");
            string q = "";
            for (int i = 0; i < temp.Length; i++)
            {
                if ((temp.Substring(i, 1) != ".") && (temp.Substring(i, 1) != " "))
                {
                    q = q + temp.Substring(i, 1);
                }
            }
            return q;
        }

        /// <summary>
        /// Mirror of ReemplazarCaracteres: commas become dots, then spaces are dropped. For example
        /// "3,14 " gives "3.14".
        /// </summary>
        public string ReemplazarComas(string texto)
        {
            string temp = texto.Replace(",", ".");
            string q = "";
            for (int i = 0; i < temp.Length; i++)
            {
                if ((temp.Substring(i, 1) != ",") && (temp.Substring(i, 1) != " "))
                {
                    q = q + temp.Substring(i, 1);
                }
            }
            return q;
        }

        /// <summary>
        /// Normalises all commas to dots, then turns only the second dot back into a comma to
        /// separate two decimal numbers. Trace of "-0,123,-78,456": temp is "-0.123.-78.456", the
        /// first dot is kept, the second becomes ',', the third is kept, giving "-0.123,-78.456".
        /// </summary>
        public string Coordenadas(string texto)
        {
            string q = "";
            string temp = texto.Replace(",", ".");
            int cont = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp.Substring(i, 1) == ".")
                {
                    cont++;
                    if (cont == 2)
                    {
                        q = q + ",";
                    }
                    else
                    {
                        q = q + temp.Substring(i, 1);
                    }
                }
                else
                {
                    q = q + temp.Substring(i, 1);
                }
            }
            cont = 0;
            return q;
        }

        /// <summary>
        /// Maps the first Lista1B entry's request type to a code ("4", "5" or "6"). Any other text,
        /// including a different spelling or accent, returns an empty string. The checks are
        /// independent ifs, but the texts differ, so at most one matches.
        /// </summary>
        public string ValorObjetoSolicitud()
        {
            string result = string.Empty;
            if (Persistencia.Lista1B[0].ObjetoSolicitud == "Registro")
            {
                result = "4";
            }
            if (Persistencia.Lista1B[0].ObjetoSolicitud == "Renovación")
            {
                result = "5";
            }
            if (Persistencia.Lista1B[0].ObjetoSolicitud == "Modificación")
            {
                result = "6";
            }
            return result;
        }

        /// <summary>
        /// Maps the first Lista1B entry's use type to "2" or "1". Unmatched text gives an empty
        /// string.
        /// </summary>
        public string ValorTipoUso()
        {
            string result = string.Empty;
            if (Persistencia.Lista1B[0].TipoUso == "Explotación")
            {
                result = "2";
            }
            if (Persistencia.Lista1B[0].TipoUso == "Privado")
            {
                result = "1";
            }
            return result;
        }

        /// <summary>
        /// Same codes as ValorTipoUso, but taken from the first Lista1A entry's TipoSistema.
        /// </summary>
        public string ValorTipoUsoMt()
        {
            string result = string.Empty;
            if (Persistencia.Lista1A[0].TipoSistema == "Explotación")
            {
                result = "2";
            }
            if (Persistencia.Lista1A[0].TipoSistema == "Privado")
            {
                result = "1";
            }
            return result;
        }

        /// <summary>
        /// Maps the first Lista1A entry's frequency-use text to a short code. An exact match is
        /// required, and anything else returns an empty string.
        /// </summary>
        public string ValorUsoFrecuencias()
        {
            string result = string.Empty;
            if (Persistencia.Lista1A[0].TipoUsoFreq == "Privativo")
            {
                result = "PRI";
            }
            if (Persistencia.Lista1A[0].TipoUsoFreq == "Comunitario")
            {
                result = "CO";
            }
            if (Persistencia.Lista1A[0].TipoUsoFreq == "Explotación")
            {
                result = "XP";
            }
            if (Persistencia.Lista1A[0].TipoUsoFreq == "Restringido")
            {
                result = "RE";
            }
            if (Persistencia.Lista1A[0].TipoUsoFreq == "Social")
            {
                result = "SO";
            }
            return result;
        }

        /// <summary>
        /// Maps the structure type of Lista2A entry i to a one-letter code. i must be a valid
        /// index, and unknown text returns an empty string.
        /// </summary>
        public string ValorEstructura(int i)
        {
            string result = string.Empty;
            if (Persistencia.Lista2A[i].TipoEstructura == "Mástil")
            {
                result = "M";
            }
            if (Persistencia.Lista2A[i].TipoEstructura == "Torre Autosoportada")
            {
                result = "A";
            }
            if (Persistencia.Lista2A[i].TipoEstructura == "Torre no Autosoportada")
            {
                result = "N";
            }
            if (Persistencia.Lista2A[i].TipoEstructura == "Empotramiento en una Edificación")
            {
                result = "E";
            }
            return result;
        }

        /// <summary>
        /// Starts at "6", so a band string that matches none of the listed ranges gets the same
        /// code as "5725-5850". Matching is on the exact text, so "2400-2483,5" or extra spaces
        /// fall through to "6".
        /// </summary>
        public string ValorBandaFrecuenciasMdba(string bf)
        {
            string result = "6";
            if (bf == "2400-2483.5")
            {
                result = "2";
            }
            if (bf == "5150-5250")
            {
                result = "3";
            }
            if (bf == "5250-5350")
            {
                result = "4";
            }
            if (bf == "5470-5725")
            {
                result = "5";
            }
            if (bf == "5725-5850")
            {
                result = "6";
            }
            return result;
        }

        /// <summary>
        /// Splits a band text such as "2400-2483.5" at '-' and stores the two edges in freqlo and
        /// frequp as whole numbers, padding each part with zeros to ten digits. Only parts 0 and 1
        /// are used. A part longer than six characters after QuitarPunto matches no branch and
        /// leaves the field unchanged. Non-digit text makes Convert.ToInt64 throw.
        /// </summary>
        public void ValorFrecuenciaMdba(string bf)
        {
            string[] array = bf.Split(new char[] { '-' });
            // Only a single space counts as "no band". An empty string instead splits to one empty
            // part, which becomes "000000" and sets freqlo to 0 while frequp keeps its old value.
            if (bf != " ")
            {

                for (int i = 0; i < array.Count<string>(); i++)
                {
                    string temp = this.QuitarPunto(array[i]);
                    // The padding depends on the length after removing the dot. "2400" (4 chars)
                    // plus six zeros gives 2400000000. "2483.5" gives "24835" (5 chars), and five
                    // zeros make 2483500000. "2400.25" gives "240025", and four zeros make
                    // 2400250000.
                    if ((temp.Length <= 4) && (i == 0))
                    {
                        temp = temp + "000000";
                        this.freqlo = Convert.ToInt64(temp);
                    }
                    if ((temp.Length <= 4) && (i == 1))
                    {
                        temp = temp + "000000";
                        this.frequp = Convert.ToInt64(temp);
                    }
                    if ((temp.Length == 5) && (i == 0))
                    {
                        temp = temp + "00000";
                        this.freqlo = Convert.ToInt64(temp);
                    }
                    if ((temp.Length == 5) && (i == 1))
                    {
                        temp = temp + "00000";
                        this.frequp = Convert.ToInt64(temp);
                    }
                    if ((temp.Length == 6) && (i == 0))
                    {
                        temp = temp + "0000";
                        this.freqlo = Convert.ToInt64(temp);
                    }
                    if ((temp.Length == 6) && (i == 1))
                    {
                        temp = temp + "0000";
                        this.frequp = Convert.ToInt64(temp);
                    }
                }

            }
            else
            {
                // The single-space input resets both edges to 0.
                this.freqlo = Convert.ToInt64("000000");
                this.frequp = Convert.ToInt64("000000");
            }
        }

        /// <summary>
        /// Builds one IdsCircuitos9B per Circuito9B entry and appends it to CircuitosIds9B, so the
        /// two lists line up by index as the later 9B methods expect. Each call appends again
        /// rather than replacing.
        /// </summary>
        public void CrearCircuitos9B()
        {
            // Each circuit's central equipment gets its own Eqp_id: circuit 0 gets 1022431,
            // circuit 1 gets 1022432, and so on. It is passed to CrearEstructuraVacia as
            // identificadorEqp1.
            int id = 1022431;
            //cuenta número de circuitos ingresados
            for (int i = 0; i < Persistencia.Circuito9B.Count<Circuito9B>(); i++)
            {
                IdsCircuitos9B ids = new IdsCircuitos9B();
                List<Ids9B> copia = this.CrearEstructuraVacia(id, i);//crea estructura con equp a partir del id
                ids.ListaDatosPor9B = copia;
                Persistencia.CircuitosIds9B.Add(ids);
                id++;
            }
        }

        /// <summary>
        /// For a circuit with N fixed stations, returns 4N records. The first 2N share
        /// identificadorEqp1, with N of type T followed by N of type R. The last 2N are N T/R
        /// pairs, each pair sharing its own Eqp_id. Eq, Eac and Efl ids come from the instance
        /// counters, and Etx or Erx from etxId or erxId by type. For N = 2 the order is T,T,R,R on
        /// the central id, then T,R on 1022631 and T,R on 1022632 for the first circuit.
        /// </summary>
        public List<Ids9B> CrearEstructuraVacia(int identificadorEqp1, int circuitoN)
        {
            int cuenta = 0;
            int anterior = 0;
            if (Persistencia.Circuito9B.Count != 0)
            {
                cuenta = Persistencia.Circuito9B[circuitoN].ListaEstacionesFijas9B.Count<ClaseEstacionesFijas_9B>() * 2;//cantidad de estaciones
            }

            // anterior is the number of fixed stations in all earlier circuits. It offsets
            // idOtroEqp so the pair ids of different circuits don't overlap. For example, with 3
            // stations in circuit 0, circuit 1's pairs start at 1022634.
            for (int i = 0; i < circuitoN; i++)
            {
                anterior += Persistencia.Circuito9B[i].ListaEstacionesFijas9B.Count<ClaseEstacionesFijas_9B>();
            }
            int cont = 0;
            int estacionesFijas = 0;
            int idEqp = identificadorEqp1;
            int idOtroEqp = 1022631 + anterior;//identificador equipo mayor
            List<Ids9B> listsIds = new List<Ids9B>();
            for (int i = 0; i < cuenta; i++)
            {
                Ids9B id = new Ids9B();
                id.Eqp_id = idEqp.ToString();
                id.Eq_id = this.eqId.ToString();
                id.Efl_id = this.eflId.ToString();
                id.Eac_id = this.eacId.ToString();
                // estacionesFijas counts records already built in this loop, so the first N
                // records become transmitters and the next N receivers.
                if (estacionesFijas < Persistencia.Circuito9B[circuitoN].ListaEstacionesFijas9B.Count<ClaseEstacionesFijas_9B>())
                {
                    id.Etx_id = this.etxId.ToString();
                    id.Equip_type = "T";
                    this.etxId++;
                    estacionesFijas++;
                }
                else
                {
                    id.Erx_id = this.erxId.ToString();
                    id.Equip_type = "R";
                    this.erxId++;
                    estacionesFijas++;
                }
                this.eqId++;
                this.eacId++;
                this.eflId++;
                listsIds.Add(id);
            }
            // cont alternates 0 and 1, so each pair is a T followed by an R on the same idOtroEqp,
            // and the id moves on after the receiver.
            for (int i = 0; i < cuenta; i++)
            {
                Ids9B id = new Ids9B();
                if (cont < 2)
                {
                    id.Eq_id = this.eqId.ToString();
                    id.Eqp_id = idOtroEqp.ToString();
                    id.Efl_id = this.eflId.ToString();
                    id.Eac_id = this.eacId.ToString();
                    if (cont < 1)
                    {
                        id.Etx_id = this.etxId.ToString();
                        id.Equip_type = "T";
                        this.etxId++;
                    }
                    else
                    {
                        id.Erx_id = this.erxId.ToString();
                        id.Equip_type = "R";
                        this.erxId++;
                    }
                    this.eacId++;
                    this.eflId++;
                    this.eqId++;
                    cont++;
                    listsIds.Add(id);
                    if (cont == 2)
                    {
                        cont = 0;
                        idOtroEqp++;
                    }
                }
            }
            return listsIds;
        }

        /// <summary>
        /// Appends numeroEnlaces × 4 records to AsociarIds9A as T/R pairs, two pairs per link. Each
        /// pair shares an Eqp_id starting at 250000. For one link that gives T,R on 250000 and T,R
        /// on 250001. The Eqp start is local, so a second call reuses 250000 while the Eq, Eac,
        /// Efl, Etx and Erx counters keep rising.
        /// </summary>
        public void CrearEstructuraVaciaMdba(int numeroEnlaces)
        {
            
            int cuenta = numeroEnlaces * 4;//cantidad de estaciones
            int cont = 0;
            int eqp2Inicial = 250000;
            for (int i = 0; i < cuenta; i++)
            {
                IdsPuntoPunto id = new IdsPuntoPunto();
                if (cont < 2)
                {
                    id.Eq_id = this.eqId.ToString();
                    id.Eqp_id = eqp2Inicial.ToString();
                    id.Efl_id = this.eflId.ToString();
                    id.Eac_id = this.eacId.ToString();
                    if (cont < 1)
                    {
                        id.Etx_id = this.etxId.ToString();
                        id.Equip_type = "T";
                        this.etxId++;
                    }
                    else
                    {
                        id.Erx_id = this.erxId.ToString();
                        id.Equip_type = "R";
                        this.erxId++;
                    }
                    this.eacId++;
                    this.eflId++;
                    this.eqId++;
                    cont++;
                    Persistencia.AsociarIds9A.Add(id);
                    if (cont == 2)
                    {
                        cont = 0;
                        eqp2Inicial++;
                    }
                }
            }
        }

        public void CrearCircuitosMt()
        {
            // CircuitosIds5A gets one entry per Circuitos5A circuit in the same order.
            // AsignarRepetidoras, AsignarFijas, AsignarMoviles and AsignarPortatiles pair the two
            // lists by index.
            foreach (var circuito in Persistencia.Circuitos5A)
            {
                var numRep = 0;
                var numFijas = 0;
                var numMoviles = 0;
                var numPortatiles = 0;
                var idsCircuito = new IdsCircuitos5A();
                // Counts come from the first 5A row of the circuit, and an empty string counts as
                // zero. For example, NRepetidoras "2" and NFijas "" give 2 repeaters and 0 fixed
                // stations. Non-numeric text, or a value over 32767, makes Convert.ToInt16 throw.
                if (circuito.Lista5A[0].NRepetidoras != string.Empty)
                {
                    numRep = Convert.ToInt16(circuito.Lista5A[0].NRepetidoras);
                }
                if (circuito.Lista5A[0].NFijas != string.Empty)
                {
                    numFijas = Convert.ToInt16(circuito.Lista5A[0].NFijas);
                }
                if (circuito.Lista5A[0].NPortatiles != string.Empty)
                {
                    numPortatiles = Convert.ToInt16(circuito.Lista5A[0].NPortatiles);
                }
                if (circuito.Lista5A[0].NMoviles != string.Empty)
                {
                    numMoviles = Convert.ToInt16(circuito.Lista5A[0].NMoviles);
                }
                // The counts go in as repeaters, fixed, portables, mobiles, not in the parameter
                // order; CrearEstructuraVaciaMt only uses fixed plus repeaters and portables plus
                // mobiles, so the two sums come out the same.
                idsCircuito.ListaDatosPorEstacion = CrearEstructuraVaciaMt(numRep, numFijas, numPortatiles, numMoviles);
                Persistencia.CircuitosIds5A.Add(idsCircuito);
            }
        }

        /// <summary>
        /// Builds (fijas + repetidoras) × 2 records as T/R pairs, followed by one record per
        /// portable or mobile. The tx, rx, eac, eq, efl and eqe counters are locals that restart on
        /// each call, so every circuit reuses the same values for those ids. Only Eqp_id and
        /// Tcs_id, taken from fields, differ between circuits.
        /// </summary>
        public List<IdsMT> CrearEstructuraVaciaMt(int fijas, int repetidoras, int moviles, int portatiles)
        {
            int cont = 0;
            int estacionesFijas = fijas;
            int repetidorasCant = repetidoras;
            int portatilCant = portatiles;
            int movilCant = moviles;
            List<IdsMT> listsIds = new List<IdsMT>();
            int tx = 1573754;
            int rx = 1541152;
            int eac = 2378207;
            int eq = 2288369;
            int efl = 2400103;
            int eqe = 946662;
            for (int i = 0; i < (estacionesFijas + repetidorasCant) * 2; i++)
            {

                IdsMT mtId = new IdsMT();
                // cont is 0 for the first record of a pair (transmitter) and 1 for the second
                // (receiver). After the receiver, eqpId and tcsId move on so the next pair gets
                // new values. For example, with eqpId at 10431 and 2 stations, the records use
                // 10431, 10431, 10432, 10432.
                if (cont < 1)
                {
                    mtId.Eac_id = eac.ToString();
                    mtId.Eq_id = eq.ToString();
                    mtId.Efl_id = efl.ToString();
                    mtId.Eqe_id = eqe.ToString();
                    mtId.Eqp_id = this.eqpId.ToString();
                    mtId.Tcs_id = tcsId.ToString();
                    mtId.Etx_id = tx.ToString();
                    mtId.Equip_type = "T";
                    tx++;
                    eq++;
                    efl++;
                    eac++;
                    eqe++;
                }
                else
                {
                    mtId.Eac_id = eac.ToString();
                    mtId.Eq_id = eq.ToString();
                    mtId.Efl_id = efl.ToString();
                    mtId.Eqp_id = this.eqpId.ToString();
                    mtId.Eqe_id = eqe.ToString();
                    mtId.Tcs_id = tcsId.ToString();
                    mtId.Erx_id = rx.ToString();
                    mtId.Equip_type = "R";
                    rx++;
                    eq++;
                    eac++;
                    efl++;
                    eqe++;
                }
                cont++;
                if (cont == 2)
                {
                    cont = 0;
                    this.eqpId++;
                    tcsId++;
                }
                listsIds.Add(mtId);
            }
            // Each portable or mobile record gets its own Eqp_id and Tcs_id. Only the first one
            // also gets fixed transmitter ids and antenna "G". The rest carry just Eqp_id and
            // Tcs_id until AsignarMoviles or AsignarPortatiles fill them.
            for (int i = 0; i < portatilCant + movilCant; i++)
            {
                IdsMT mtId = new IdsMT();                
                mtId.Eqp_id = this.eqpId.ToString();
                mtId.Tcs_id = tcsId.ToString();

                if (i==0)
                {
                    mtId.Eac_id = "2392";
                    mtId.Antena = "G";
                    mtId.Eq_id = "2393";
                    mtId.Equip_type = "T";
                    mtId.Efl_id = "2394";
                    mtId.Etx_id = "2395";
                }
                listsIds.Add(mtId);
                this.eqpId++;
                tcsId++;
            }
            return listsIds;
        }

        /// <summary>
        /// For circuit i, copies each repeater row onto every id record of CircuitosIds5A[i] with
        /// the same Eqp_id. Both records of a T/R pair share that id, so both are filled. This
        /// requires CircuitosIds5A to have at least as many entries as Circuitos5A, and the form's
        /// Eqp_id to hold the generated values.
        /// </summary>
        public void AsignarRepetidoras()
        {

            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
            {
                foreach (Repetidoras_5A aux in Persistencia.Circuitos5A[i].ListaRepetidoras5A)
                {
                    foreach (IdsMT aux2 in Persistencia.CircuitosIds5A[i].ListaDatosPorEstacion)
                    {
                        if (aux.Eqp_id == aux2.Eqp_id)
                        {
                            aux2.Ad_id = aux.Ad_id;
                            aux2.Sid_id = aux.Sid_id;
                            aux2.Estructura = aux.EstructuraAsociadaRepetidora;
                            aux2.Ean_id = aux.Ean_id;
                            aux2.Antena = aux.AntenaAsociadaRepetidora1;
                            aux2.Eqp_idos = aux.Eqp_id;
                            aux2.Equipo = aux.EquipoUtilizadoRepetidora;
                            aux2.Tipo_Estacion = "REPETIDOR";
                            aux2.Tcs_id = aux.Tcs_id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same matching as AsignarRepetidoras for fixed stations, marked "FIJA". When a record
        /// matches both, whichever of the two methods runs later wins.
        /// </summary>
        public void AsignarFijas()
        {

            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
            {
                foreach (Fijas_5A aux in Persistencia.Circuitos5A[i].ListaFijas5A)
                {
                    foreach (IdsMT aux2 in Persistencia.CircuitosIds5A[i].ListaDatosPorEstacion)
                    {
                        if (aux.Eqp_id == aux2.Eqp_id)
                        {
                            aux2.Ad_id = aux.Ad_id;
                            aux2.Sid_id = aux.Sid_id;
                            aux2.Estructura = aux.EstructuraAsociadaFija;
                            aux2.Ean_id = aux.Ean_id;
                            aux2.Antena = aux.AntenaAsociadaFija1;
                            aux2.Eqp_idos = aux.Eqp_id;
                            aux2.Equipo = aux.EquipoUtilizadoFija;
                            aux2.Tipo_Estacion = "FIJA";
                            aux2.Tcs_id = aux.Tcs_id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each mobile row the first record in its circuit's list whose Equipo is still null.
        /// It should run after AsignarRepetidoras and AsignarFijas, which set Equipo on their
        /// records. Any exception ends the whole pass without a message, and the records filled so
        /// far stay filled.
        /// </summary>
        public void AsignarMoviles()
        {
            try
            {
                int cont = 0;
                for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                {
                    int y = 0;
                    foreach (Moviles_5A aux in Persistencia.Circuitos5A[i].ListaMoviles5A)
                    {
                        // cont limits each mobile row to one record. It is reset here before
                        // scanning for that row, and set to 1 once a free record is taken.
                        if (cont >= 1)
                        {
                            cont = 0;
                        }
                        foreach (IdsMT aux2 in Persistencia.CircuitosIds5A[i].ListaDatosPorEstacion)
                        {

                            if (aux2.Equipo == null && cont < 1)
                            {
                                aux2.Eqp_idos = aux.Eqp_id;
                                aux2.Equipo = aux.EquipoUtilizadoMovil;
                                aux2.Tipo_Estacion = "MOVIL";
                                // y is reset per circuit, so only the first mobile of each circuit
                                // copies its antenna and Ean_id onto its record.
                                if (y < 1)
                                {
                                    aux2.Ean_id = aux.Ean_id;
                                    aux2.Antena = aux.AntenaMovil;
                                    y++;
                                }
                                cont++;

                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same free-slot assignment as AsignarMoviles for portables, without antenna data. Run
        /// after AsignarMoviles so portables take the records the mobiles left.
        /// </summary>
        public void AsignarPortatiles()
        {
            int cont = 0;
            for (int j = 0; j < Persistencia.Circuitos5A.Count; j++)
            {
                foreach (Portatiles_5A aux in Persistencia.Circuitos5A[j].ListaPortatiles5A)
                {
                    if (cont >= 1)
                    {
                        cont = 0;
                    }
                    foreach (IdsMT aux2 in Persistencia.CircuitosIds5A[j].ListaDatosPorEstacion)
                    {

                        if (aux2.Equipo == null && cont < 1)
                        {
                            aux2.Eqp_idos = aux.Eqp_id;
                            aux2.Equipo = aux.EquipoUtilizadoPortatil;
                            aux2.Tipo_Estacion = "PORTATIL";
                            cont++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each point-to-point record, scans every 9A row and fills it from side 1 when Eqp_id
        /// equals Eqp_Id1, or from side 2 when it equals Eqp_Id2. Only side 2 also copies Leq_num
        /// and Distancia.
        /// </summary>
        public void AsociarPuntoPunto()
        {
            foreach (IdsPuntoPunto aux2 in Persistencia.AsociarIds9A)
            {
                foreach (Clase_9A aux in Persistencia.Lista9A)
                {
                    // A record is filled only while both Ad_id and Leq_num equal string.Empty (a
                    // null fails the test). Once a row writes a non-empty Ad_id, later rows leave
                    // that record alone, so the first matching row wins.
                    if ((aux2.Eqp_id == aux.Eqp_Id1) && (aux2.Leq_num == string.Empty) && (aux2.Ad_id == string.Empty))
                    {
                        aux2.Estructura = aux.EstructuraAsociada1;
                        aux2.Ad_id = aux.Ad_Id1;
                        aux2.Sid_id = aux.Sid_Id1;
                        aux2.Tcs_id = aux.Tcs_Id1;
                        aux2.Antena = aux.AntenaAsociada1;
                        aux2.Ean_id = aux.Ean_Id1;
                        aux2.Equipo = aux.EquipoUtilizado1;
                        aux2.Freq = aux.BandaFrecuencia;
                        aux2.Potencia = aux.MaxPotenciaSalida1;
                    }
                    if ((aux2.Eqp_id == aux.Eqp_Id2) && (aux2.Leq_num == string.Empty) && (aux2.Ad_id == string.Empty))
                    {
                        aux2.Estructura = aux.EstructuraAsociada2;
                        aux2.Ad_id = aux.Ad_Id2;
                        aux2.Sid_id = aux.Sid_Id2;
                        aux2.Tcs_id = aux.Tcs_Id2;
                        aux2.Antena = aux.AntenaAsociada2;
                        aux2.Ean_id = aux.Ean_Id2;
                        aux2.Equipo = aux.EquipoUtilizado2;
                        aux2.Freq = aux.BandaFrecuencia;
                        aux2.Leq_num = aux.LeqNum;
                        aux2.Potencia = aux.MaxPotenciaSalida2;
                        aux2.Distancia = aux.NDistanciaEnlace;
                    }
                }
            }
        }

        /// <summary>
        /// For circuit i, fills the records whose Eqp_id equals a 9B row's Eqp_Id_1, which are the
        /// 2N central records from CrearEstructuraVacia. The band is taken from the circuit's first
        /// 9B row. If several rows match, the last one's values remain.
        /// </summary>
        public void AsociarEstructurasPrincipales()
        {
            for (int i = 0; i < Persistencia.Circuito9B.Count<Circuito9B>(); i++)
            {

                // Lista9B must have at least one row per circuit, and CircuitosIds9B must line up
                // with Circuito9B by index.
                if (Persistencia.Circuito9B[i].Lista9B[0].BandaFrecuencia != null)
                {
                    this._frecuencia = Persistencia.Circuito9B[i].Lista9B[0].BandaFrecuencia;
                }
                foreach (Ids9B id in Persistencia.CircuitosIds9B[i].ListaDatosPor9B)
                {
                    foreach (Clase_9B aux in Persistencia.Circuito9B[i].Lista9B)
                    {
                        // Fills only records whose Ad_id and Ean_id are both non-null at this
                        // point.
                        if ((id.Eqp_id == aux.Eqp_Id_1) && (id.Ad_id != null) && (id.Ean_id != null))
                        {
                            id.Equipo = aux.EquipoUtilizado1;
                            id.Ad_id = aux.Ad_Id_1;
                            id.Sid_id = aux.Sid_Id_1;
                            id.Tcs_id = aux.Tcs_Id_1;
                            id.Estructura = aux.EstructuraAsociada1;
                            id.Ean_id = aux.Ean_Id_1;
                            id.Antena = aux.AntenaAsociada1;
                            id.Potencia = aux.MaxPotenciaSalida1;
                            id.Freq = this._frecuencia;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the remote pair records from the fixed-station rows by matching Eqp_Id2, and also
        /// sets Leq_num and the distance to the central site.
        /// </summary>
        public void AsociarEstructurasFijas()
        {
            for (int i = 0; i < Persistencia.Circuito9B.Count<Circuito9B>(); i++)
            {

                if (Persistencia.Circuito9B[i].Lista9B[0].BandaFrecuencia != null)
                {
                    this._frecuencia = Persistencia.Circuito9B[i].Lista9B[0].BandaFrecuencia;
                }
                foreach (Ids9B id in Persistencia.CircuitosIds9B[i].ListaDatosPor9B)
                {
                    foreach (ClaseEstacionesFijas_9B aux2 in Persistencia.Circuito9B[i].ListaEstacionesFijas9B)
                    {
                        // Requires Ad_id and Leq_num to equal string.Empty, so after the first
                        // matching row writes non-empty values, other rows with the same Eqp_Id2
                        // are skipped.
                        if ((id.Eqp_id == aux2.Eqp_Id2) && (id.Ad_id == string.Empty) && (id.Leq_num == string.Empty))
                        {
                            id.Equipo = aux2.EquipoUtilizado2;
                            id.Ad_id = aux2.Ad_Id2;
                            id.Sid_id = aux2.Sid_Id2;
                            id.Tcs_id = aux2.Tcs_Id2;
                            id.Estructura = aux2.EstructuraAsociada2;
                            id.Ean_id = aux2.Ean_Id2;
                            id.Antena = aux2.AntenaAsociada2;
                            id.Leq_num = aux2.LeqNum;
                            id.Freq = this._frecuencia;
                            id.Potencia = aux2.MaxPotenciaSalida2;
                            id.Distancia = aux2.DistanciaCentralFija;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each circuit, links the first 2N (central) records with the last 2N (remote pair)
        /// records. Each free transmitter is joined to the first free receiver on the other side.
        /// Both records get the other's Etx or Erx id, with Efl_efl_id set to the transmitter's
        /// Efl_id and Efl_efl_rx_id to the receiver's.
        /// </summary>
        public void EnlazarEstructuras()
        {
            for (int i = 0; i < Persistencia.Circuito9B.Count<Circuito9B>(); i++)
            {
                try
                {
                    // Indices are derived from the station count, so the id list must hold exactly
                    // the 4N records that CrearEstructuraVacia built. Trace for N = 1: records 0
                    // T, 1 R (central), 2 T, 3 R (remote). j=0 links with k=3 and j=1 links with
                    // k=2, so each direction gets one transmitter and one receiver.
                    int totalEstaciones = Persistencia.Circuito9B[i].ListaEstacionesFijas9B.Count<ClaseEstacionesFijas_9B>() * 2;
                    int otraCantidad = totalEstaciones * 2;
                    for (int j = 0; j < totalEstaciones; j++)
                    {
                        for (int k = totalEstaciones; k < otraCantidad; k++)
                        {
                            if ((Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Equip_type == "T") && (Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Equip_type == "R"))
                            {
                                // An unset Erx_id or Etx_id must read as string.Empty. After
                                // linking, the filled field makes later pairs skip this record, so
                                // each transmitter and receiver is used once.
                                if ((Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Erx_id == string.Empty) && (Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Etx_id == string.Empty))
                                {
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_efl_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_efl_rx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Erx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Erx_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Etx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Etx_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_efl_rx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_efl_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_id;
                                }
                            }
                            else if ((Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Equip_type == "R") && (Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Equip_type == "T"))
                            {
                                if ((Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Etx_id == string.Empty) && (Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Erx_id == string.Empty))
                                {
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_efl_rx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_efl_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Etx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Etx_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Erx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Erx_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_efl_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_id;
                                    Persistencia.CircuitosIds9B[i].ListaDatosPor9B[k].Efl_efl_rx_id = Persistencia.CircuitosIds9B[i].ListaDatosPor9B[j].Efl_id;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: {0}", ex.ToString());
                    MessageBox.Show("Por favor vuelva a enviar el trámite");
                }
            }
        }

        /// <summary>
        /// Links every T record in AsociarIds9A with a free R record on a different structure,
        /// copying the same fields as EnlazarEstructuras. Both loops cover the whole list, so a
        /// pair can be found with either record first. AsociarIds9A must hold at least
        /// Lista9A.Count × 4 records, as CrearEstructuraVaciaMdba builds for that many links.
        /// </summary>
        public void EnlazarEstructurasPuntoPunto()
        {
            try
            {

                int contador = Persistencia.Lista9A.Count * 4;
                for (int i = 0; i < contador; i++)
                {
                    for (int j = 0; j < contador; j++)
                    {
                        if ((Persistencia.AsociarIds9A[i].Equip_type == "T") && (Persistencia.AsociarIds9A[j].Equip_type == "R"))
                        {
                            // The Estructura test stops a transmitter being linked to the receiver
                            // on its own structure. The empty-string tests make each transmitter
                            // and receiver link only once.
                            if ((Persistencia.AsociarIds9A[i].Estructura != Persistencia.AsociarIds9A[j].Estructura) && (Persistencia.AsociarIds9A[i].Erx_id == string.Empty) && (Persistencia.AsociarIds9A[j].Etx_id == string.Empty))
                            {
                                Persistencia.AsociarIds9A[i].Efl_efl_id = Persistencia.AsociarIds9A[i].Efl_id;
                                Persistencia.AsociarIds9A[i].Efl_efl_rx_id = Persistencia.AsociarIds9A[j].Efl_id;
                                Persistencia.AsociarIds9A[i].Erx_id = Persistencia.AsociarIds9A[j].Erx_id;
                                Persistencia.AsociarIds9A[j].Etx_id = Persistencia.AsociarIds9A[i].Etx_id;
                                Persistencia.AsociarIds9A[j].Efl_efl_rx_id = Persistencia.AsociarIds9A[j].Efl_id;
                                Persistencia.AsociarIds9A[j].Efl_efl_id = Persistencia.AsociarIds9A[i].Efl_id;
                            }
                        }
                        else if ((Persistencia.AsociarIds9A[i].Equip_type == "R") && (Persistencia.AsociarIds9A[j].Equip_type == "T"))
                        {
                            if ((Persistencia.AsociarIds9A[i].Estructura != Persistencia.AsociarIds9A[j].Estructura) && (Persistencia.AsociarIds9A[i].Erx_id == string.Empty) && (Persistencia.AsociarIds9A[j].Etx_id == string.Empty))
                            {
                                Persistencia.AsociarIds9A[i].Efl_efl_rx_id = Persistencia.AsociarIds9A[i].Efl_id;
                                Persistencia.AsociarIds9A[i].Efl_efl_id = Persistencia.AsociarIds9A[j].Efl_id;
                                Persistencia.AsociarIds9A[i].Etx_id = Persistencia.AsociarIds9A[j].Etx_id;
                                Persistencia.AsociarIds9A[j].Erx_id = Persistencia.AsociarIds9A[i].Erx_id;
                                Persistencia.AsociarIds9A[j].Efl_efl_id = Persistencia.AsociarIds9A[j].Efl_id;
                                Persistencia.AsociarIds9A[j].Efl_efl_rx_id = Persistencia.AsociarIds9A[i].Efl_id;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Por favor vuelva a enviar el trámite");
            }
        }

        /// <summary>
        /// Keeps the first item for each EanIdent and drops later ones, preserving input order. The
        /// dictionary acts only as a set, since its value is always 0. A null key makes Dictionary
        /// throw ArgumentNullException.
        /// </summary>
        public List<Clase_3A> RemoveDuplicates(List<Clase_3A> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<Clase_3A> finalList = new List<Clase_3A>();
            foreach (Clase_3A currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.EanIdent))
                {
                    uniqueStore.Add(currValue.EanIdent, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Same first-wins filter as RemoveDuplicates, keyed on EqpId.
        /// </summary>
        public List<Clase_4A> RemoveEquipments(List<Clase_4A> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<Clase_4A> finalList = new List<Clase_4A>();
            foreach (Clase_4A currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.EqpId))
                {
                    uniqueStore.Add(currValue.EqpId, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Same first-wins filter, keyed on SidId.
        /// </summary>
        public List<Clase_2A> RemoveEstructures(List<Clase_2A> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<Clase_2A> finalList = new List<Clase_2A>();
            foreach (Clase_2A currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.SidId))
                {
                    uniqueStore.Add(currValue.SidId, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Same first-wins filter on Eqp_id. Applied to a 9B id list, this leaves one record per
        /// piece of equipment, such as only the first of each T/R pair.
        /// </summary>
        public List<Ids9B> RemoveEquipos(List<Ids9B> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<Ids9B> finalList = new List<Ids9B>();
            foreach (Ids9B currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.Eqp_id))
                {
                    uniqueStore.Add(currValue.Eqp_id, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Same first-wins filter on Eqp_id for point-to-point records.
        /// </summary>
        public List<IdsPuntoPunto> RemoveEquiposPp(List<IdsPuntoPunto> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<IdsPuntoPunto> finalList = new List<IdsPuntoPunto>();
            foreach (IdsPuntoPunto currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.Eqp_id))
                {
                    uniqueStore.Add(currValue.Eqp_id, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Keeps one record per Estructura, the first seen, giving one entry per site. A null
        /// Estructura throws.
        /// </summary>
        public List<Ids9B> TecCompSitePMP(List<Ids9B> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<Ids9B> finalList = new List<Ids9B>();
            foreach (Ids9B currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.Estructura))
                {
                    uniqueStore.Add(currValue.Estructura, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Point-to-point version of TecCompSitePMP: one record per Estructura, first wins.
        /// </summary>
        public List<IdsPuntoPunto> TecCompSitePP(List<IdsPuntoPunto> inputList)
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<IdsPuntoPunto> finalList = new List<IdsPuntoPunto>();
            foreach (IdsPuntoPunto currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue.Estructura))
                {
                    uniqueStore.Add(currValue.Estructura, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }

        /// <summary>
        /// Returns the T records of one circuit in list order. circuito must be a valid index into
        /// CircuitosIds9B.
        /// </summary>
        public List<Ids9B> Transmisores(int circuito)
        {
            return Persistencia.CircuitosIds9B[circuito].ListaDatosPor9B.Where(aux1 => aux1.Equip_type == "T").ToList<Ids9B>();
        }

        public List<IdsPuntoPunto> TransmisoresPP()
        {
            return Persistencia.AsociarIds9A.Where(aux1 => aux1.Equip_type == "T").ToList<IdsPuntoPunto>();
        }

        public List<Ids9B> Receptores(int circuito)
        {
            return Persistencia.CircuitosIds9B[circuito].ListaDatosPor9B.Where(aux1 => aux1.Equip_type == "R").ToList<Ids9B>();
        }

        public List<IdsPuntoPunto> ReceptoresPP()
        {
            return Persistencia.AsociarIds9A.Where(aux1 => aux1.Equip_type == "R").ToList<IdsPuntoPunto>();
        }

        /// <summary>
        /// Converts a longitude and latitude in degrees to transverse Mercator coordinates. It
        /// returns a two-item list with the easting first (W-based term plus 500000) and the
        /// northing second. dePrima is the second eccentricity computed from the two ellipsoid
        /// semi-axes.
        /// </summary>
        public List<double> CambioGeoUtm(double lon, double lat)
        {
            List<double> temporal = new List<double>();
            double dePrima = Math.Sqrt((Math.Pow(6378388.0, 2.0) - Math.Pow(6356911.9461300001, 2.0)) / Math.Pow(6356911.9461300001, 2.0));
            lat = Math.Abs(lat);
            double dla = (lon * Math.PI) / 180.0;
            double dlat = (lat * Math.PI) / 180.0;
            // Zone from longitude: trunc(|lon/6 + 31|) × 6, with central meridian at that minus
            // 183. For lon = -78.5: -13.083 + 31 = 17.917, truncated to 17, giving 102 and a
            // central meridian of -81°.
            double huso = ((int)Math.Truncate(Math.Abs((lon / 6.0) + 31.0))) * 6.0;
            double difLong = ((huso - 183.0) * Math.PI) / 180.0;
            double dif = dla - difLong;
            double dX = Math.Cos(dlat) * Math.Sin(dif);
            double W = 0.5 * Math.Log((1.0 + dX) / (1.0 - dX));
            double dZ = Math.Atan(Math.Tan(dlat) / Math.Cos(dif)) - dlat;
            double Au = 6397376.6334627979 / Math.Sqrt(1.0 + ((dePrima * dePrima) * (Math.Cos(dlat) * Math.Cos(dlat))));
            double dW = ((((dePrima * dePrima) / 2.0) * (W * W)) * (Math.Cos(dlat) * Math.Cos(dlat)));
            double sen = Math.Sin(2.0 * dlat);
            double ssen = (sen * Math.Cos(dlat)) * Math.Cos(dlat);
            double dO = dlat + (sen / 2.0);
            double A = ((3.0 * dO) + ssen) / 4.0;
            double dj = (((5.0 * A) + (ssen * (Math.Cos(dlat) * Math.Cos(dlat)))) / 3.0);
            double e4 = (3.0 * (dePrima * dePrima)) / 4.0;
            double e3 = (5.0 * (e4 * e4)) / 3.0;
            double e2 = (35.0 * Math.Pow(e4, 3.0)) / 27.0;
            double Bbu = 6397376.6334627979 * (((dlat - (e4 * dO)) + (e3 * A)) - (e2 * dj));
            double y = ((W * Au) * (1.0 + (dW / 3.0))) + 500000.0;
            double x;
            if (lat < 0.0)
            {
                x = (((dZ * Au) * (1.0 + dW)) + Bbu) + 1.0E7;
            }
            else
            {
                x = ((dZ * Au) * (1.0 + dW)) + Bbu;
            }
            temporal.Add(y);
            temporal.Add(x);
            return temporal;
        }

        /// <summary>
        /// Builds decimal degrees as degrees + minutes/60 + seconds/3600, and negates for "S". For
        /// example 0°30'0" S gives -0.5. Minutes and seconds go through ReemplazarCaracteres, but
        /// degrees are parsed as typed. On any parse failure a message is shown and the previous
        /// _dla is returned.
        /// </summary>
        public double ConvertirLatitud(Clase_2A aux)
        {
            try
            {
                double min = double.Parse(ReemplazarCaracteres(aux.MinutoLatitud)) / 60.0;
                double seg = double.Parse(ReemplazarCaracteres(aux.SegundoLatitud)) / 3600.0;
                double convert = ((double.Parse(aux.GradoLatitud) + min) + seg);
                if (aux.UbicacionLatitud == "S")
                {
                    convert = convert * -1.0;
                }
                this._dla = convert;
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese las coordenadas de forma correcta");
            }
            return this._dla;
        }

        /// <summary>
        /// Same degree arithmetic as ConvertirLatitud, but always negated, with no hemisphere
        /// field. For example 78°30'0" gives -78.5. Errors are rethrown to the caller, unlike
        /// ConvertirLatitud.
        /// </summary>
        public double ConvertirLongitud(Clase_2A aux)
        {
            try
            {

                double min = double.Parse(ReemplazarCaracteres(aux.MinutoLongitud)) / 60.0;
                double seg = double.Parse(ReemplazarCaracteres(aux.SegundoLongitud)) / 3600.0;
                double convert = (double.Parse(aux.GradoLongitud) + min + seg)*-1.0;
                
                this._dlo = convert;
            }
            catch (Exception)
            {
                throw;
            }
            return this._dlo;
        }

        /// <summary>
        /// Great-circle distance by the spherical law of cosines, rounded to three decimals.
        /// Degrees are turned into radians by dividing by Factor, and the central angle is scaled
        /// by the radius constant. Elevacion treats the result as kilometres by multiplying it by
        /// 1000.
        /// </summary>
        public double CalcularDistancias(Clase_2A param1, Clase_2A param2)
        {
            double radianLatitudOrigen = this.ConvertirLatitud(param1) / Factor;
            double radianLatitudDestino = this.ConvertirLatitud(param2) / Factor;
            double radianLongitudOrigen = this.ConvertirLongitud(param1) / Factor;
            double radianLongitudDestino = this.ConvertirLongitud(param2) / Factor;
            return Math.Round(Math.Acos((Math.Cos(radianLatitudOrigen) * Math.Cos(radianLatitudDestino)) * Math.Cos(radianLongitudDestino - radianLongitudOrigen) + Math.Sin(radianLatitudOrigen) * Math.Sin(radianLatitudDestino)) * 6372.795477, 3);

        }

        /// <summary>
        /// Bearing from the UTM differences between the two points: dx from the first items
        /// (easting) and dy from the second (northing). The arctangent of dx/dy is shifted by
        /// quadrant and then made positive. Traces: atan 30 with dx&gt;0, dy&gt;0 gives |30-360| =
        /// 330. -30 with dx&gt;0, dy&lt;0 gives 210. 30 with both negative gives 150. -30 with
        /// dx&lt;0, dy&gt;0 gives 30.
        /// </summary>
        public double Azimut(Clase_2A param1, Clase_2A param2)
        {
            double latO = this.ConvertirLatitud(param1);
            double latD = this.ConvertirLatitud(param2);
            double lonO = this.ConvertirLongitud(param1);
            double lonD = this.ConvertirLongitud(param2);


            List<double> UtmOrigen = this.CambioGeoUtm(lonO, latO);
            List<double> UtmDestino = this.CambioGeoUtm(lonD, latD);

            
            double xo = double.Parse(UtmOrigen[0].ToString());
            double yo = double.Parse(UtmOrigen[1].ToString());
            double xd = double.Parse(UtmDestino[0].ToString());
            double yd = double.Parse(UtmDestino[1].ToString());

            double dx = xd - xo;
            double dy = yd - yo;

            // With dy equal to 0, dx/dy is infinite and Math.Atan returns ±90°, so a due east or
            // west link still gives a number.
            double angulo = Math.Atan(dx / dy);
            angulo = ((angulo * 180) / Math.PI);
            
            
            if (dx>0 && dy>0)
            {
                angulo = angulo - 360;
            }
            if ( (dx>0 && dy<0) || (dx<0 && dy<0) )
            {
                angulo = angulo - 180;
            }
            
            
            angulo = Math.Round(Math.Abs(angulo),3);
            return angulo;
        }

        /// <summary>
        /// Looks up both antenna codes in Lista3A and returns the angle, in degrees to three
        /// decimals, of the height difference over the distance. Each height is the structure
        /// height plus the antenna height. Example: (100+30) - (80+20) = 30 m over 1 km gives
        /// atan(0.03) = 1.718°. If a code is missing it returns 0. If a height is empty it shows a
        /// message and returns 0. With duplicate codes, the last match wins.
        /// </summary>
        public double Elevacion(double distancia, Clase_2A param1, Clase_2A param2, string codigoAntena1, string codigoAntena2)
        {
            double result = 0.0;
            foreach (Clase_3A aux in Persistencia.Lista3A)
            {
                if (codigoAntena1 == aux.Codigo)
                {
                    foreach (Clase_3A aux2 in Persistencia.Lista3A)
                    {
                        if (aux2.Codigo == codigoAntena2)
                        {
                            if ((((aux.Altura != string.Empty) && (aux2.Altura != string.Empty)) && (param1.AlturaEstructura != string.Empty)) && (param2.AlturaEstructura != string.Empty))
                            {
                                double AltMslO = double.Parse(param1.AlturaEstructura);
                                double AltMslD = double.Parse(param2.AlturaEstructura);
                                result = Math.Round(Math.Atan((((AltMslO + double.Parse(aux.Altura)) - (AltMslD + double.Parse(aux2.Altura))) / (distancia * 1000))) * 180 / Math.PI, 3);
                            }
                            else
                            {
                                MessageBox.Show("Ingrese las alturas snm y base-antena");
                            }
                        }
                    }
                }
            }
            return result;
        }

        
    }
}
