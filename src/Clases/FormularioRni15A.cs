/*
 * Builds the rows of the 15A form by walking every antenna, equipment and structure triple
 * recorded in the 9A, 9B and 5A data of Persistencia. For each triple it looks up the matching
 * structure, antenna and equipment records. GenerarFormaRni empties Persistencia.Lista15A and
 * drives the walk, RNI does the lookup and the calculation, and GananciaDBI turns the antenna's
 * gain text into a number. Each match computes, at five horizontal distances, a slant distance, an
 * area and a power per area, and appends one Clase15A holding these values as text.
 */
using System;
using System.Globalization;
using System.Windows;

namespace App_Escritorio.Clases
{
    [Serializable()]
    class FormularioRni15A
    {

        /// <summary>
        /// Holds the row RNI built last; each match overwrites it just before it is added to
        /// Lista15A, so it carries no state between matches.
        /// </summary>
        Clase15A _objeto15A;
        public void GenerarFormaRni()
        {
            // Clearing first makes a second generation replace the rows instead of appending
            // another copy of them.
            Persistencia.Lista15A.Clear();
            // Any exception in the walk stops it at that point and shows one message; rows already
            // added stay in Lista15A.
            try
            {
                if (Persistencia.Lista9A.Count != 0)
                {
                    for (int i = 0; i < Persistencia.Lista9A.Count; i++)
                    {
                        Clase_9A _objeto9A1 = Persistencia.Lista9A[i];
                        // Each 9A record names two ends, and both are looked up.
                        RNI(_objeto9A1.AntenaAsociada1, _objeto9A1.EquipoUtilizado1, _objeto9A1.EstructuraAsociada1);
                        RNI(_objeto9A1.AntenaAsociada2, _objeto9A1.EquipoUtilizado2, _objeto9A1.EstructuraAsociada2);
                    }
                }
                for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                {
                    // Only the first entry of Lista9B gives end 1 of the circuit; an empty Lista9B
                    // throws here and lands in the catch below.
                    Clase_9B _objeto9B1 = Persistencia.Circuito9B[i].Lista9B[0];
                    RNI(_objeto9B1.AntenaAsociada1, _objeto9B1.EquipoUtilizado1, _objeto9B1.EstructuraAsociada1);
                    for (int j = 0; j < Persistencia.Circuito9B[i].ListaEstacionesFijas9B.Count; j++)
                    {
                        ClaseEstacionesFijas_9B _objEstacionesFijas9B = Persistencia.Circuito9B[i].ListaEstacionesFijas9B[j];
                        // Each fixed station of the circuit adds its own end 2.
                        RNI(_objEstacionesFijas9B.AntenaAsociada2, _objEstacionesFijas9B.EquipoUtilizado2, _objEstacionesFijas9B.EstructuraAsociada2);
                    }
                }
                for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                {
                    // In 5A circuits every fixed station and every repeater contributes its own
                    // antenna, equipment and structure.
                    for (int j = 0; j < Persistencia.Circuitos5A[i].ListaFijas5A.Count; j++)
                    {
                        Fijas_5A objFijo5A = Persistencia.Circuitos5A[i].ListaFijas5A[j];
                        RNI(objFijo5A.AntenaAsociadaFija1, objFijo5A.EquipoUtilizadoFija, objFijo5A.EstructuraAsociadaFija);
                    }
                    for (int l = 0; l < Persistencia.Circuitos5A[i].ListaRepetidoras5A.Count; l++)
                    {
                        Repetidoras_5A objRepetidoras5A = Persistencia.Circuitos5A[i].ListaRepetidoras5A[l];
                        RNI(objRepetidoras5A.AntenaAsociadaRepetidora1, objRepetidoras5A.EquipoUtilizadoRepetidora, objRepetidoras5A.EstructuraAsociadaRepetidora);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de haber llenado correctamente los formularios FO-DRE-01, FO-DRE-02 y FO-DRE-04");
            }
        }

        /// <summary>
        /// Reads a gain written as a number, a space and a unit; the unit "dbd" gets 2.15 added
        /// (the dBd to dBi step), and any other unit is taken as is. Empty text returns 0 with no
        /// message. Text without a space throws at partes[1], shows the message and also returns 0.
        /// </summary>
        private double GananciaDBI(string ganancia)
        {
            double gan = 0;
            try
            {
                string[] partes = ganancia.Split(' ');
                if (ganancia != "")
                {
                    if (partes[1] == "dbd")
                    {
                        
                        // The dot becomes a comma before parsing with the current culture; "3.5
                        // dbd" gives 3.5 + 2.15 = 5.65.
                        gan = Convert.ToDouble(partes[0].Replace(".",",")) + 2.15;
                    }
                    else
                    {
                        
                        gan = Convert.ToDouble(partes[0].Replace(".", ","));
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de que la antena tenga ganancia.");
            }
            return gan;
        }

        /// <summary>
        /// Tries every combination of structure, antenna and equipment record and adds one row for
        /// each combination whose three codes all match, so duplicate codes in those lists give
        /// duplicate rows and no match gives none. Parse errors are not caught here and reach the
        /// catch in GenerarFormaRni.
        /// </summary>
        private void RNI(string codigoAntena, string codigoEquipo, string codigoEstructura)
        {

            int slimOcupacional;
            int slimPoblacional;
            foreach (Clase_2A _objeto2A15 in Persistencia.Lista2A)
            {
                foreach (Clase_3A _objeto3A15 in Persistencia.Lista3A)
                {
                    foreach (Clase_4A _objeto4A15 in Persistencia.Lista4A)
                    {
                        if (codigoAntena == _objeto3A15.Codigo && codigoEquipo == _objeto4A15.NEquipo && codigoEstructura == _objeto2A15.RegistroEstructura)
                        {
                            string rangoFrecuencias15 = _objeto3A15.RangoFrecuencias;
                            // Altura is parsed with the current culture and no dot replacement,
                            // unlike Potencia below.
                            double altura15 = double.Parse(_objeto3A15.Altura);
                            double ganancia15 = GananciaDBI(_objeto3A15.Ganancia);
                            double potencia = double.Parse(_objeto4A15.Potencia.Replace(".", ","));

                            // Fixed values, stored as invariant text in every row.
                            slimOcupacional = 10;
                            slimPoblacional = 2;
                            // Slant distance from the antenna at altura15 to a point 1.5 m above
                            // ground at 2, 5, 10, 20 and 50 m horizontally; with altura15 = 11.5
                            // the vertical leg is 10, so x10m15 = sqrt(100 + 100) ≈ 14.14.
                            double x2m15 = Math.Sqrt(Math.Pow(2, 2) + Math.Pow((altura15 - 1.5), 2));
                            double x5m15 = Math.Sqrt(Math.Pow(5, 2) + Math.Pow((altura15 - 1.5), 2));
                            double x10m15 = Math.Sqrt(Math.Pow(10, 2) + Math.Pow((altura15 - 1.5), 2));
                            double x20m15 = Math.Sqrt(Math.Pow(20, 2) + Math.Pow((altura15 - 1.5), 2));
                            double x50m15 = Math.Sqrt(Math.Pow(50, 2) + Math.Pow((altura15 - 1.5), 2));

                            // Power times the gain turned from decibels into a ratio; potencia 10
                            // with ganancia 3 gives 10 × 10^0.3 ≈ 19.95.
                            double potR15 = potencia * Math.Pow(10, ganancia15 / 10);
                            double a2m15 = Math.PI * Math.Pow(x2m15, 2);
                            double a5m15 = Math.PI * Math.Pow(x5m15, 2);
                            double a10m15 = Math.PI * Math.Pow(x10m15, 2);
                            double a20m15 = Math.PI * Math.Pow(x20m15, 2);
                            double a50m15 = Math.PI * Math.Pow(x50m15, 2);

                            // Each value is potR15 over its area; with the numbers above, a10m15 =
                            // pi × 200 ≈ 628.3 and s10m15 ≈ 19.95 / 628.3 ≈ 0.0318, falling as the
                            // distance grows.
                            double s2m15 = potR15 / a2m15;
                            double s5m15 = potR15 / a5m15;
                            double s10m15 = potR15 / a10m15;
                            double s20m15 = potR15 / a20m15;
                            double s50m15 = potR15 / a50m15;

                            string latitud = _objeto2A15.GradoLatitud + "°" + _objeto2A15.MinutoLatitud + "'" + _objeto2A15.SegundoLatitud + "\"" + _objeto2A15.UbicacionLatitud;
                            // Longitude always gets a fixed " W" suffix, while latitude takes its
                            // hemisphere from UbicacionLatitud.
                            string longitud = _objeto2A15.GradoLongitud + "°" + _objeto2A15.MinutoLongitud + "'" + _objeto2A15.SegundoLongitud + "\" W";

                            // The "#" formats use the current culture and drop the leading zero,
                            // so 0.0318 is written without it and zero becomes empty text; the
                            // invariant values keep full precision.
                            _objeto15A = new Clase15A(_objeto2A15.RegistroEstructura, _objeto2A15.Provincia, _objeto2A15.Canton, _objeto2A15.Localidad,
                                latitud, longitud, rangoFrecuencias15, slimOcupacional.ToString(CultureInfo.InvariantCulture), slimPoblacional.ToString(CultureInfo.InvariantCulture), altura15.ToString(CultureInfo.InvariantCulture),
                                x2m15.ToString("#.##"), x5m15.ToString("#.##"), x10m15.ToString("#.##"), x20m15.ToString("#.##"), x50m15.ToString("#.##"),
                                potencia.ToString("#.#######"), ganancia15.ToString(CultureInfo.InvariantCulture), potR15.ToString("#.#####"), a2m15.ToString("#.##"), a5m15.ToString("#.##"),
                                a10m15.ToString("#.##"), a20m15.ToString("#.##"), a50m15.ToString("#.##"),s2m15.ToString("#.#####"), s5m15.ToString("#.#####"), 
                                s10m15.ToString("#.#####"), s20m15.ToString("#.#####"), s50m15.ToString("#.#####"));
                            
                            Persistencia.Lista15A.Add(_objeto15A);
                        }
                    }
                }
            }
        }
    }
}
