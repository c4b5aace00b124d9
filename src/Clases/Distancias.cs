/*
 * Stores a pair of points, each an id string with latitude and longitude doubles, plus a distance
 * held as a string and not computed here. Setters mark HaCambiado only on a real change, and the
 * flag starts true. The constructor and Clase write the fields directly without touching it.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Distancias
    {
        private string _ad_id_1;
        public string Ad_id_1
        {
            get { return _ad_id_1; }
            set
            {
                if (_ad_id_1 != value)
                {
                    _ad_id_1 = value;



                    HaCambiado = true;
                }
            }
        }

        private double _lat1;
        public double Lat1
        {
            get { return _lat1; }
            set
            {
                // Double != follows IEEE rules: assigning NaN always sets HaCambiado because NaN
                // differs from itself, while writing -0.0 over 0.0 does not, as the two compare
                // equal.
                if (_lat1 != value)
                {
                    _lat1 = value;



                    HaCambiado = true;
                }
            }
        }



        private double _lon1;
        public double Lon1
        {
            get { return _lon1; }
            set
            {
                if (_lon1 != value)
                {
                    _lon1 = value;


                    HaCambiado = true;
                }
            }
        }
        private string _ad_id_2;
        public string Ad_id_2
        {
            get { return _ad_id_2; }
            set
            {
                if (_ad_id_2 != value)
                {
                    _ad_id_2 = value;


                    HaCambiado = true;
                }
            }
        }

        private double _lat2;
        public double Lat2
        {
            get { return _lat2; }
            set
            {
                if (_lat2 != value)
                {
                    _lat2 = value;



                    HaCambiado = true;
                }
            }
        }
        private double _lon2;
        public double Lon2
        {
            get { return _lon2; }
            set
            {
                if (_lon2 != value)
                {
                    _lon2 = value;


                    HaCambiado = true;
                }
            }
        }

        

        /// <summary>
        /// No arithmetic links Distancia to the coordinates, so changing Lat1 or Lon2 leaves this
        /// string as it was.
        /// </summary>
        private string _distancia;
        public string Distancia
        {
            get { return _distancia; }
            set
            {
                if (_distancia != value)
                {
                    _distancia = value;
                    HaCambiado = true;
                }
            }
        }
        private bool _haCambiado = true;

        // indica si el objeto ha sido modificado despues de su recuepración de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Resets both ids and the distance to empty strings and all four coordinates to 0 without
        /// going through the setters, so HaCambiado is unchanged.
        /// </summary>
        public void Clase()
        {

            _ad_id_1 =string.Empty;
            _lat1 = 0;
            _lon1 = 0;
            _ad_id_2 = string.Empty;       
                    
           _lat2 = 0;
            _lon2 = 0;       
            _distancia = string.Empty;

        }

        /// <summary>
        /// Strings stay null and coordinates 0 until set. Afterwards, assigning 0 to Lat1 is not a
        /// change, while assigning an empty id is.
        /// </summary>
        public Distancias() { }
       /// <summary>
       /// Fields are filled directly, so the object stays marked as changed from the field
       /// initializer.
       /// </summary>
       public Distancias(string ad_id_1, double lat1, double lon1, string ad_id_2,double lat2, double lon2,  string distancia)
        {
            _ad_id_1 = ad_id_1;
            _lat1 = lat1;
            _lon1 = lon1;
            _ad_id_2 = ad_id_2;
            _lat2 = lat2;
            _lon2 = lon2;
            _distancia = distancia;
        }
    }
}
