/*
 * Holds the data of the open procedure in static lists shared by every form, and saves or loads
 * them as one PersistenciaBinaria object through DataContractSerializer. The Mdba pair of methods
 * carries Lista1B, Lista9A and Circuito9B, the MovTerr pair carries Lista1A and Circuitos5A, and
 * both carry Lista2A, Lista3A, Lista4A and Lista15A. Saving hands the live lists to the
 * serializer, and loading swaps the static fields to the deserialized lists. Copia makes an
 * independent object graph through an in-memory round trip.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Windows;

namespace App_Escritorio.Clases
{
    public static class Persistencia
    {
        public static bool mdba;
        public static bool mt;
        public static bool pp;
        public static bool pm;

        /// <summary>
        /// These code lists are never cleared, saved or loaded by the methods below.
        /// </summary>
        public static List<String> codEST9A = new List<String>();
        public static List<String> codEST9B = new List<String>();
        public static List<String> codANT9A = new List<String>();
        public static List<String> codANT9B = new List<String>();
        public static List<String> codEQP9A = new List<String>();
        public static List<String> codEQP9B = new List<String>();
        public static List<String> eqp9A = new List<String>();
        public static List<String> leq9A = new List<String>();
        public static List<int> eqp9B = new List<int>();//enteros
        public static List<int> leq9B = new List<int>();//enteros

        /// <summary>
        /// The Leer methods reassign these fields, so code that keeps a reference to a list across
        /// a load goes on seeing the old list; read the field each time.
        /// </summary>
        public static List<Todas> Todas = new List<Todas>();
        public static List<Clase_1A> Lista1A = new List<Clase_1A>();
        public static List<Clase_1B> Lista1B = new List<Clase_1B>();
        public static List<Clase_2A> Lista2A = new List<Clase_2A>();
        public static List<Clase_3A> Lista3A = new List<Clase_3A>();
        public static List<Clase_4A> Lista4A = new List<Clase_4A>();
        public static List<Clase_9A> Lista9A = new List<Clase_9A>();
        public static List<Circuito9B> Circuito9B = new List<Circuito9B>();
        /// <summary>
        /// Lista15A is derived by FormularioRni15A.GenerarFormaRni yet is saved and loaded too, so
        /// a loaded file brings back the rows as last generated.
        /// </summary>
        public static List<Clase15A> Lista15A = new List<Clase15A>();
        public static List<Circuito5A> Circuitos5A = new List<Circuito5A>();
        public static List<IdsPuntoPunto> AsociarIds9A = new List<IdsPuntoPunto>();
        public static List<IdsCircuitos9B> CircuitosIds9B = new List<IdsCircuitos9B>();
        public static List<Ids9B> AsociacionIds = new List<Ids9B>();
        public static List<IdsCircuitos5A> CircuitosIds5A = new List<IdsCircuitos5A>();
        public static List<IdsMT> Mt = new List<IdsMT>();
        public static List<idsEstacionesFijas9B> idsFijas9B = new List<idsEstacionesFijas9B>();

        /// <summary>
        /// Clears the MovTerr lists together with the shared ones; Lista1B, Lista9A and Circuito9B
        /// are left as they are.
        /// </summary>
        public static void LimpiarMt()
        {
            Lista1A.Clear();
            Lista2A.Clear();
            Lista3A.Clear();
            Lista4A.Clear();
            Circuitos5A.Clear();
            Lista15A.Clear();
            AsociarIds9A.Clear();
            CircuitosIds9B.Clear();
            AsociacionIds.Clear();
            CircuitosIds5A.Clear();
            Mt.Clear();
        }
        /// <summary>
        /// Counterpart for the Mdba kind: clears Lista1B, Lista9A, Circuito9B and the shared lists,
        /// leaving Lista1A and Circuitos5A; both methods also clear the id lists, but neither
        /// touches Todas or idsFijas9B.
        /// </summary>
        public static void LimpiarMdba() 
        {
            Lista1B.Clear();
            Lista2A.Clear();
            Lista3A.Clear();
            Lista4A.Clear();
            Lista9A.Clear();
            Circuito9B.Clear();
            Lista15A.Clear();
            AsociarIds9A.Clear();
            CircuitosIds9B.Clear();
            AsociacionIds.Clear();
            CircuitosIds5A.Clear();
            Mt.Clear();
        }

        /// <summary>
        /// Una copia aparte de un dato guardado (como la escribe y la lee el trámite), para que un formulario
        /// compare contra ella sin tocar el dato guardado.
        /// </summary>
        public static T Copia<T>(T objeto)
        {
            // T and everything it reaches must be serializable by DataContractSerializer, or
            // WriteObject throws.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, objeto);
                // WriteObject leaves the position at the end; without rewinding, ReadObject would
                // find nothing to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Puts the Mdba lists into one PersistenciaBinaria, as the same list objects rather than
        /// copies, and writes it; File.Create replaces any existing file. Errors from creating or
        /// writing the file are not caught here and reach the caller.
        /// </summary>
        public static void GuardarBinMdba(string pathBin)
        {
            PersistenciaBinaria persist = new PersistenciaBinaria();
            persist.Lista1B = Persistencia.Lista1B;
            persist.Lista2A = Persistencia.Lista2A;
            persist.Lista3A = Persistencia.Lista3A;
            persist.Lista4A = Persistencia.Lista4A;
            persist.Lista9A = Persistencia.Lista9A;
            persist.Circuito9B = Persistencia.Circuito9B;
            persist.Lista15A = Persistencia.Lista15A;

            using (System.IO.Stream stream = File.Create(pathBin))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(PersistenciaBinaria));
                serializer.WriteObject(stream, persist);
                stream.Close();
            }

        }

        /// <summary>
        /// Reads a file written by GuardarBinMdba and points the static fields at the deserialized
        /// lists. If opening or reading fails, the message is shown and every field keeps its
        /// previous list, since the assignments come only after ReadObject succeeds.
        /// </summary>
        public static void LeerBinMdba(string pathBin)
        {
            try
            {
                using (System.IO.Stream stream = File.Open(pathBin, FileMode.Open))
                {
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(PersistenciaBinaria));
                    PersistenciaBinaria persist = (PersistenciaBinaria)deserializer.ReadObject(stream);
                    Lista1B = persist.Lista1B;
                    Lista2A = persist.Lista2A;
                    Lista3A = persist.Lista3A;
                    Lista4A = persist.Lista4A;
                    Lista9A = persist.Lista9A;
                    Circuito9B = persist.Circuito9B;
                    Lista15A = persist.Lista15A;
                    stream.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("vuelva a cargar el trámite");
            }
        }

        

        /// <summary>
        /// Works like GuardarBinMdba but for the MovTerr lists; the path arrives as object and is
        /// turned into text with Convert.ToString.
        /// </summary>
        public static void GuardarBinMovTerr(object pathBin)
        {
            PersistenciaBinaria persist = new PersistenciaBinaria();
            persist.Lista1A = Persistencia.Lista1A;
            persist.Lista2A = Persistencia.Lista2A;
            persist.Lista3A = Persistencia.Lista3A;
            persist.Lista4A = Persistencia.Lista4A;
            persist.Circuitos5A = Persistencia.Circuitos5A;
            persist.Lista15A = Persistencia.Lista15A;

            using (System.IO.Stream stream = File.Create(System.Convert.ToString(pathBin)))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(PersistenciaBinaria));
                serializer.WriteObject(stream, persist);
                stream.Close();
            }
        }

        /// <summary>
        /// Loads a file written by GuardarBinMovTerr; as in LeerBinMdba, a failure shows the
        /// message and leaves the fields unchanged.
        /// </summary>
        public static void LeerBinMovTerr(string pathBin)
        {
            try
            {
                using (System.IO.Stream stream = File.Open(pathBin, FileMode.Open))
                {
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(PersistenciaBinaria));
                    PersistenciaBinaria persist = (PersistenciaBinaria)deserializer.ReadObject(stream);
                    Lista1A = persist.Lista1A;
                    Lista2A = persist.Lista2A;
                    Lista3A = persist.Lista3A;
                    Lista4A = persist.Lista4A;
                    Circuitos5A = persist.Circuitos5A;
                    Lista15A = persist.Lista15A;
                    stream.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("vuelva a cargar el trámite");
            }
        }
    }
}
