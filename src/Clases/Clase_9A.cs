/*
 * Holds twenty-seven text values for one record: five that describe the whole record, followed by
 * two parallel groups of eleven, one with the suffix 1 and one with the suffix 2, whose properties
 * match one for one. Every string property uses the same change-tracking setter, so editing any
 * single value in either group marks the whole object through the shared HaCambiado flag. The flag
 * starts true and can be cleared only from inside the assembly. Objects are built either blank or
 * from all twenty-seven values in a fixed positional order, and Clase blanks an existing object
 * without touching either flag.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Serializable: a formatter round trip writes and restores all twenty-seven private string
    /// fields and both flags without running a constructor, so the change state survives the trip
    /// unchanged.
    /// </summary>
    [Serializable()]
    public class Clase_9A
    {
        private string _nEnlace;
        public string NEnlace
        {
            get { return _nEnlace; }
            set
            {
                // Each setter in this file follows this shape: the content comparison makes
                // repeated assignment of the same text a no-op, and only a different value is
                // stored and sets HaCambiado. Example: NEnlace holds "A"; setting "A" leaves the
                // flag alone, setting "B" stores it and sets the flag, and setting "B" again does
                // nothing further.
                if (_nEnlace != value)
                {
                    _nEnlace = value;
                    HaCambiado = true;
                }
            }
        }

        private string _nDistanciaEnlace;
        public string NDistanciaEnlace
        {
            get { return _nDistanciaEnlace; }
            set
            {
                if (_nDistanciaEnlace != value)
                {
                    _nDistanciaEnlace = value;
                    HaCambiado = true;
                }
            }
        }

        private string _bandaFrecuencia;
        public string BandaFrecuencia
        {
            get { return _bandaFrecuencia; }
            set
            {
                if (_bandaFrecuencia != value)
                {
                    _bandaFrecuencia = value;
                    HaCambiado = true;
                }
            }
        }

        private string _tipoOperacion;
        public string TipoOperacion
        {
            get { return _tipoOperacion; }
            set
            {
                if (_tipoOperacion != value)
                {
                    _tipoOperacion = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// LeqNum is the last value shared by the whole record; the properties after it belong to
        /// the first suffixed group.
        /// </summary>
        private string _leqNum;
        public string LeqNum
        {
            get { return _leqNum; }
            set
            {
                if (_leqNum != value)
                {
                    _leqNum = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Start of the first group of eleven properties, from Indicativo1 to Eqp_Id1. The second
        /// group repeats the same names with the suffix 2 in the same order, and the two groups
        /// share no fields, so editing one side never alters the other.
        /// </summary>
        private string _indicativo1;
        public string Indicativo1
        {
            get { return _indicativo1; }
            set
            {
                if (_indicativo1 != value)
                {
                    _indicativo1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ac1;
        public string Ac1
        {
            get { return _ac1; }
            set
            {
                if (_ac1 != value)
                {
                    _ac1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _estructuraAsociada1;
        public string EstructuraAsociada1
        {
            get { return _estructuraAsociada1; }
            set
            {
                if (_estructuraAsociada1 != value)
                {
                    _estructuraAsociada1 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// The backing fields from here use underscore names such as _ad_id1, while the constructor
        /// parameters that fill them drop the underscore, as adId1 does; keep both in step when
        /// renaming.
        /// </summary>
        private string _ad_id1;
        public string Ad_Id1
        {
            get { return _ad_id1; }
            set
            {
                if (_ad_id1 != value)
                {
                    _ad_id1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _sid_id1;
        public string Sid_Id1
        {
            get { return _sid_id1; }
            set
            {
                if (_sid_id1 != value)
                {
                    _sid_id1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _tcs_id1;
        public string Tcs_Id1
        {
            get { return _tcs_id1; }
            set
            {
                if (_tcs_id1 != value)
                {
                    _tcs_id1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _antenaAsociada1;
        public string AntenaAsociada1
        {
            get { return _antenaAsociada1; }
            set
            {
                if (_antenaAsociada1 != value)
                {
                    _antenaAsociada1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ean_id1;
        public string Ean_Id1
        {
            get { return _ean_id1; }
            set
            {
                if (_ean_id1 != value)
                {
                    _ean_id1 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// MaxPotenciaSalida1 is kept as text like every other value, so no unit or numeric range
        /// is checked when it is set.
        /// </summary>
        private string _maxPotenciaSalida1;
        public string MaxPotenciaSalida1
        {
            get { return _maxPotenciaSalida1; }
            set
            {
                if (_maxPotenciaSalida1 != value)
                {
                    _maxPotenciaSalida1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _equipoUtilizado1;
        public string EquipoUtilizado1
        {
            get { return _equipoUtilizado1; }
            set
            {
                if (_equipoUtilizado1 != value)
                {
                    _equipoUtilizado1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _eqp_id1;
        public string Eqp_Id1
        {
            get { return _eqp_id1; }
            set
            {
                if (_eqp_id1 != value)
                {
                    _eqp_id1 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Start of the second group, mirroring the first in name and order; its setters raise the
        /// same single HaCambiado flag, so the object cannot report which group was edited.
        /// </summary>
        private string _indicativo2;
        public string Indicativo2
        {
            get { return _indicativo2; }
            set
            {
                if (_indicativo2 != value)
                {
                    _indicativo2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ac2;
        public string Ac2
        {
            get { return _ac2; }
            set
            {
                if (_ac2 != value)
                {
                    _ac2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _estructuraAsociada2;
        public string EstructuraAsociada2
        {
            get { return _estructuraAsociada2; }
            set
            {
                if (_estructuraAsociada2 != value)
                {
                    _estructuraAsociada2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ad_id2;
        public string Ad_Id2
        {
            get { return _ad_id2; }
            set
            {
                if (_ad_id2 != value)
                {
                    _ad_id2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _sid_id2;
        public string Sid_Id2
        {
            get { return _sid_id2; }
            set
            {
                if (_sid_id2 != value)
                {
                    _sid_id2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _tcs_id2;
        public string Tcs_Id2
        {
            get { return _tcs_id2; }
            set
            {
                if (_tcs_id2 != value)
                {
                    _tcs_id2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _antenaAsociada2;
        public string AntenaAsociada2
        {
            get { return _antenaAsociada2; }
            set
            {
                if (_antenaAsociada2 != value)
                {
                    _antenaAsociada2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ean_id2;
        public string Ean_Id2
        {
            get { return _ean_id2; }
            set
            {
                if (_ean_id2 != value)
                {
                    _ean_id2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _maxPotenciaSalida2;
        public string MaxPotenciaSalida2
        {
            get { return _maxPotenciaSalida2; }
            set
            {
                if (_maxPotenciaSalida2 != value)
                {
                    _maxPotenciaSalida2 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _equipoUtilizado2;
        public string EquipoUtilizado2
        {
            get { return _equipoUtilizado2; }
            set
            {
                if (_equipoUtilizado2 != value)
                {
                    _equipoUtilizado2 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Eqp_Id2 closes the second group and is the last tracked string property; the two flags
        /// below are not part of either group.
        /// </summary>
        private string _eqp_id2;
        public string Eqp_Id2
        {
            get { return _eqp_id2; }
            set
            {
                if (_eqp_id2 != value)
                {
                    _eqp_id2 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Validar carries no change tracking of its own: assigning it never raises HaCambiado, it
        /// starts false, and only code inside the assembly can set it.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }

        /// <summary>
        /// Setters only ever raise this flag to true; returning it to false is left to
        /// assembly-internal code through the internal setter.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }

        /// <summary>
        /// A normal method, not a constructor: it sets all twenty-seven fields to empty strings
        /// directly. Unlike the property setters, it leaves HaCambiado and Validar untouched, so an
        /// object reset this way reports the same change state as before the call.
        /// </summary>
        public void Clase()
        {
            _nEnlace = string.Empty;
            _nDistanciaEnlace = string.Empty;
            _bandaFrecuencia = string.Empty;
            _tipoOperacion = string.Empty;
            _leqNum = string.Empty;
            _indicativo1 = string.Empty;
            _ac1 = string.Empty;
            _estructuraAsociada1 = string.Empty;
            _ad_id1 = string.Empty;
            _sid_id1 = string.Empty;
            _tcs_id1 = string.Empty;
            _antenaAsociada1 = string.Empty;
            _ean_id1 = string.Empty;
            _maxPotenciaSalida1 = string.Empty;
            _equipoUtilizado1 = string.Empty;
            _eqp_id1 = string.Empty;
            _indicativo2 = string.Empty;
            _ac2 = string.Empty;
            _estructuraAsociada2 = string.Empty;
            _ad_id2 = string.Empty;
            _sid_id2 = string.Empty;
            _tcs_id2 = string.Empty;
            _antenaAsociada2 = string.Empty;
            _ean_id2 = string.Empty;
            _maxPotenciaSalida2 = string.Empty;
            _equipoUtilizado2 = string.Empty;
            _eqp_id2 = string.Empty;
        }

        /// <summary>
        /// Starting with empty strings keeps every getter from returning null on a new object; the
        /// flag is already true from its initializer.
        /// </summary>
        public Clase_9A()
        {
            _nEnlace = String.Empty;
            _nDistanciaEnlace = String.Empty;
            _bandaFrecuencia = String.Empty;
            _tipoOperacion = String.Empty;
            _leqNum = String.Empty;
            _indicativo1 = String.Empty;
            _ac1 = String.Empty;
            _estructuraAsociada1 = String.Empty;
            _ad_id1 = String.Empty;
            _sid_id1 = String.Empty;
            _tcs_id1 = String.Empty;
            _antenaAsociada1 = String.Empty;
            _ean_id1 = String.Empty;
            _maxPotenciaSalida1 = String.Empty;
            _equipoUtilizado1 = String.Empty;
            _eqp_id1 = String.Empty;
            _indicativo2 = String.Empty;
            _ac2 = String.Empty;
            _estructuraAsociada2 = String.Empty;
            _ad_id2 = String.Empty;
            _sid_id2 = String.Empty;
            _tcs_id2 = String.Empty;
            _antenaAsociada2 = String.Empty;
            _ean_id2 = String.Empty;
            _maxPotenciaSalida2 = String.Empty;
            _equipoUtilizado2 = String.Empty;
            _eqp_id2 = String.Empty;
        }

        /// <summary>
        /// Takes all twenty-seven values positionally in the same order as the properties: the five
        /// record values, then group 1, then group 2. Since every parameter is a string, swapping
        /// two arguments, such as sidId1 and adId1, still compiles and silently stores each in the
        /// other's field.
        /// </summary>
        public Clase_9A(string nEnlace, string nDistanciaEnlace, string bandaFrecuencia, string tipoOperacion,
            string leqNum, string indicativo1, string ac1, string estructuraAsociada1, string adId1,
            string sidId1, string tcsId1, string antenaAsociada1, string eanId1, string maxPotenciaSalida1,
            string equipoUtilizado1, string eqpId1, string indicativo2, string ac2, string estructuraAsociada2,
            string adId2, string sidId2, string tcsId2, string antenaAsociada2, string eanId2,
            string maxPotenciaSalida2, string equipoUtilizado2, string eqpId2)
        {
            // Values are written to the fields without passing through the setters, so nulls are
            // kept as null and no comparison runs; HaCambiado stays true.
            _nEnlace = nEnlace;
            _nDistanciaEnlace = nDistanciaEnlace;
            _bandaFrecuencia = bandaFrecuencia;
            _tipoOperacion = tipoOperacion;
            _leqNum = leqNum;
            _indicativo1 = indicativo1;
            _ac1 = ac1;
            _estructuraAsociada1 = estructuraAsociada1;
            _ad_id1 = adId1;
            _sid_id1 = sidId1;
            _tcs_id1 = tcsId1;
            _antenaAsociada1 = antenaAsociada1;
            _ean_id1 = eanId1;
            _maxPotenciaSalida1 = maxPotenciaSalida1;
            _equipoUtilizado1 = equipoUtilizado1;
            // eqpId1 ends the first group; the next assignment begins the second, in the same
            // order.
            _eqp_id1 = eqpId1;
            _indicativo2 = indicativo2;
            _ac2 = ac2;
            _estructuraAsociada2 = estructuraAsociada2;
            _ad_id2 = adId2;
            _sid_id2 = sidId2;
            _tcs_id2 = tcsId2;
            _antenaAsociada2 = antenaAsociada2;
            _ean_id2 = eanId2;
            _maxPotenciaSalida2 = maxPotenciaSalida2;
            _equipoUtilizado2 = equipoUtilizado2;
            // eqpId2 is the last of the twenty-seven; the constructor sets nothing else, so
            // Validar keeps its default of false.
            _eqp_id2 = eqpId2;
        }
    }
}
