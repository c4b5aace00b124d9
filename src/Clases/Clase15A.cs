/*
 * Holds one record of 28 text values, from location and frequency fields to three series whose
 * names end in 2, 5, 10, 20 and 50. Every value is kept as a string with no parsing, range check
 * or change tracking, so numbers such as coordinates or heights stay exactly as given. A caller
 * can use the parameterless constructor, which fills every field with an empty string, and then
 * set properties one by one. Or it can pass all 28 values at once through the second constructor.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// [Serializable] marks the type for runtime serialization. Every field is a plain string, so
    /// each one can be written as it is.
    /// </summary>
    [Serializable()]
    public class Clase15A
    {
        /// <summary>
        /// Backing fields are private and exposed through plain get/set pairs. Setters accept null,
        /// so a property is non-null only from the parameterless constructor until someone assigns
        /// null.
        /// </summary>
        private string _registroEstructura;
        public string RegistroEstructura
        {
            get { return _registroEstructura; }
            set { _registroEstructura = value; }
        }

        private string _provincia;
        public string Provincia
        {
            get { return _provincia; }
            set { _provincia = value; }
        }

        private string _ciudad;
        public string Ciudad
        {
            get { return _ciudad; }
            set { _ciudad = value; }
        }

        private string _localidad;
        public string Localidad
        {
            get { return _localidad; }
            set { _localidad = value; }
        }

        /// <summary>
        /// Latitude and longitude are free text with no format enforced, so "-0.18" and "0 10 48 S"
        /// are both stored unchanged, and any numeric use must parse them first.
        /// </summary>
        private string _latitud;
        public string Latitud
        {
            get { return _latitud; }
            set { _latitud = value; }
        }

        private string _longitud;
        public string Longitud
        {
            get { return _longitud; }
            set { _longitud = value; }
        }

        private string _frecuencia;
        public string Frecuencia
        {
            get { return _frecuencia; }
            set { _frecuencia = value; }
        }

        private string _slimOcupacional;
        public string SlimOcupacional
        {
            get { return _slimOcupacional; }
            set { _slimOcupacional = value; }
        }

        private string _slimPoblacional;
        public string SlimPoblacional
        {
            get { return _slimPoblacional; }
            set { _slimPoblacional = value; }
        }

        /// <summary>
        /// Height is text too: a value like "30" is never converted to a number, and an empty
        /// string is what the parameterless constructor leaves here.
        /// </summary>
        private string _altura;
        public string Altura
        {
            get { return _altura; }
            set { _altura = value; }
        }

        /// <summary>
        /// R2 through R50 share the suffix series 2, 5, 10, 20, 50 with P2 to P50 and Slim2 to
        /// Slim50 below. The class keeps all fifteen as independent strings and enforces no
        /// relation among them.
        /// </summary>
        private string _r2;
        public string R2
        {
            get { return _r2; }
            set { _r2 = value; }
        }

        private string _r5;
        public string R5
        {
            get { return _r5; }
            set { _r5 = value; }
        }

        private string _r10;
        public string R10
        {
            get { return _r10; }
            set { _r10 = value; }
        }

        private string _r20;
        public string R20
        {
            get { return _r20; }
            set { _r20 = value; }
        }

        private string _r50;
        public string R50
        {
            get { return _r50; }
            set { _r50 = value; }
        }

        /// <summary>
        /// GanaciaMax is spelled as it stands here and in its field and constructor parameter.
        /// Renaming it changes the public member name that callers use.
        /// </summary>
        private string _potenciaMax;
        public string PotenciaMax
        {
            get { return _potenciaMax; }
            set { _potenciaMax = value; }
        }

        private string _ganaciaMax;
        public string GanaciaMax
        {
            get { return _ganaciaMax; }
            set { _ganaciaMax = value; }
        }

        private string _pire;
        public string Pire
        {
            get { return _pire; }
            set { _pire = value; }
        }

        private string _p2;
        public string P2
        {
            get { return _p2; }
            set { _p2 = value; }
        }

        private string _p5;
        public string P5
        {
            get { return _p5; }
            set { _p5 = value; }
        }

        private string _p10;
        public string P10
        {
            get { return _p10; }
            set { _p10 = value; }
        }

        private string _p20;
        public string P20
        {
            get { return _p20; }
            set { _p20 = value; }
        }

        private string _p50;
        public string P50
        {
            get { return _p50; }
            set { _p50 = value; }
        }

        private string _slim2;
        public string Slim2
        {
            get { return _slim2; }
            set { _slim2 = value; }
        }

        private string _slim5;
        public string Slim5
        {
            get { return _slim5; }
            set { _slim5 = value; }
        }

        private string _slim10;
        public string Slim10
        {
            get { return _slim10; }
            set { _slim10 = value; }
        }

        private string _slim20;
        public string Slim20
        {
            get { return _slim20; }
            set { _slim20 = value; }
        }

        private string _slim50;
        public string Slim50
        {
            get { return _slim50; }
            set { _slim50 = value; }
        }

        /// <summary>
        /// Starts every field as String.Empty rather than null. Right after construction, callers
        /// can read any property, call string methods on it or concatenate it without a null check.
        /// </summary>
        public Clase15A()
        {
            _registroEstructura = String.Empty;
            _provincia = String.Empty;
            _ciudad = String.Empty;
            _localidad = String.Empty;
            _latitud = String.Empty;
            _longitud = String.Empty;
            _frecuencia = String.Empty;
            _slimOcupacional = String.Empty;
            _slimPoblacional = String.Empty;
            _altura = String.Empty;
            _r2 = String.Empty;
            _r5 = String.Empty;
            _r10 = String.Empty;
            _r20 = String.Empty;
            _r50 = String.Empty;
            _potenciaMax = String.Empty;
            _ganaciaMax = String.Empty;
            _pire = String.Empty;
            _p2 = String.Empty;
            _p5 = String.Empty;
            _p10 = String.Empty;
            _p20 = String.Empty;
            _p50 = String.Empty;
            _slim2 = String.Empty;
            _slim5 = String.Empty;
            _slim10 = String.Empty;
            _slim20 = String.Empty;
            _slim50 = String.Empty;
        }

        /// <summary>
        /// Assigns the 28 arguments to the fields in declaration order, with no checks. Because all
        /// parameters are strings, swapping two still compiles: passing latitud and longitud in
        /// reverse stores each in the other's field. Null arguments are stored as null, unlike with
        /// the parameterless constructor.
        /// </summary>
        public Clase15A(string registroEstructura, string provincia, string ciudad, string localidad, string latitud,
            string longitud, string frecuencia, string slimOcupacional, string slimPoblacional, string altura,
            string r2, string r5, string r10, string r20, string r50, string potenciaMax, string ganaciaMax,
            string pire, string p2, string p5, string p10, string p20, string p50, string slim2, string slim5,
            string slim10, string slim20, string slim50)
        {
            _registroEstructura = registroEstructura;
            _provincia = provincia;
            _ciudad = ciudad;
            _localidad = localidad;
            _latitud = latitud;
            _longitud = longitud;
            _frecuencia = frecuencia;
            _slimOcupacional = slimOcupacional;
            _slimPoblacional = slimPoblacional;
            _altura = altura;
            _r2 = r2;
            _r5 = r5;
            _r10 = r10;
            _r20 = r20;
            _r50 = r50;
            _potenciaMax = potenciaMax;
            _ganaciaMax = ganaciaMax;
            _pire = pire;
            _p2 = p2;
            _p5 = p5;
            _p10 = p10;
            _p20 = p20;
            _p50 = p50;
            _slim2 = slim2;
            _slim5 = slim5;
            _slim10 = slim10;
            _slim20 = slim20;
            _slim50 = slim50;
        }
    }
}
