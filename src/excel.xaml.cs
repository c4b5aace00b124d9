/*
 * Builds two report tables of radio links from the shared lists in Clases.Persistencia, shows them
 * in the grids dtg and dtg_PM, and exports them to an .xlsx workbook. Main fills the
 * point-to-point table first, with one row per Lista9A entry. It then fills the
 * point-to-multipoint table, with one row per fixed station of each Circuito9B entry. Each row
 * resolves structure, equipment and antenna codes by scanning Lista2A, Lista4A and Lista3A, then
 * appends exposure figures from RNI for each end. Button_Click_2 copies what each grid shows into
 * DataTables, and Export writes each non-empty one as its own worksheet.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.IO;
namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para excel.xaml
    /// </summary>
    public partial class Excel : Window
    {
        /// <summary>
        /// Holds the point-to-point table, which ConstruirExcel creates under the name
        /// grillaAplicacion. The DataSet lives as long as the window, so a second build in the same
        /// window would add that name again and the DataSet would throw a DuplicateNameException.
        /// </summary>
        private DataSet dsGrilla = new DataSet();
        /// <summary>
        /// Point-to-multipoint counterpart, filled by ConstruirExcel_PM. It is a separate DataSet,
        /// so both tables can share the name grillaAplicacion and the same column headers without
        /// clashing.
        /// </summary>
        private DataSet dsGrillaPM = new DataSet();

        public Excel()
        {
            // Only loads the window's markup. No table exists until Main runs, so until then
            // neither grid has an ItemsSource and an export finds nothing to copy.
            InitializeComponent();
        }
        /// <summary>
        /// Handler with the routed-event signature that builds both grids in turn; it is the only
        /// shown caller of the two build methods.
        /// </summary>
        void Main(object sender, RoutedEventArgs e)
        {
            try
            {

                // Runs first and traps its own exceptions, so a failure in the point-to-point
                // build shows its own message and still lets the point-to-multipoint build run.
                ConstruirExcel();
                // Has no try block of its own, so any exception it raises ends up in the catch
                // below. Examples are an empty Lista1B, a circuit without Lista9B entries, or a
                // height or power that does not parse.
                ConstruirExcel_PM();
            }
            catch (Exception)
            {
                // Reached only for failures that ConstruirExcel did not handle itself, in practice
                // those from ConstruirExcel_PM. The point-to-point grid, if already bound, stays
                // as it is.
                MessageBox.Show("Por favor complete todos los formularios");

            }

        }

       /// <summary>
       /// Builds the point-to-point table in three steps: it declares the column set, adds one row
       /// per Lista9A link with both ends resolved through the lookup helpers and RNI, then binds
       /// the table to dtg. Any exception inside the try is swallowed and reported by a single
       /// message box.
       /// </summary>
       public void ConstruirExcel()
        {
            try
            {
                // With no links, nothing is created and dtg keeps no ItemsSource, which
                // Button_Click_2 later reports as no point-to-point systems. The table is bound to
                // dtg only after the loop finishes, so a failure partway leaves the grid unbound
                // even though the DataSet already holds the partial table.
                if (Clases.Persistencia.Lista9A.Count != 0)
                {
                    //PARTE DE LA GRILLA
                    dsGrilla.Tables.Add("grillaAplicacion");

                    //creacion de columnas del data grill
                    // 2a 
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE TRAMITE");
                    // Column names are the cell keys used by every assignment in the loop below,
                    // so renaming a header here means renaming each matching Rows[i][...] lookup
                    // as well.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE SISTEMA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE CONFIGURACION");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("NUMERO DE ENLACE");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("BANDA DE FRECUENCIAS");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE OPERACION");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("DISTANCIA DEL ENLACE");



                    // 2B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("NOMBRE DEL NODO 1");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTRUCTURA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO DE REGISTRO");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA DE LA ESTRUCTURA s.n.m. (m)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("PROVINCIA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CIUDAD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("DIRECCION");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LATITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LATITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LATITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("N-S");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LONGITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LONGITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LONGITUD");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("E-W");

                    //4B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO EQUIPO");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA EQUIPO");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO EQUIPO");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ANCHURA DE BANDA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE OPERACION (Watts)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE SALIDA (Watts)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SENSIBILIDAD");

                    //3B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO ANTENA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA ANTENA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO ANTENA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("RANGO DE FRECUENCIAS (MHz)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO ANTENA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POLARIZACION");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANACIA ANTENA (dBd)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA BASE-ANTENA (m)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("AZIMUT DE RADIACION MAXIMA (°)");

                    //2B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("NOMBRE DEL NODO 2");
                    // The second node's columns repeat the first node's headers with a trailing
                    // space. DataColumnCollection rejects duplicate names, so the space is what
                    // keeps them distinct. Lookups below must include that space exactly, or they
                    // hit the first node's column or fail.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTRUCTURA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO DE REGISTRO ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA DE LA ESTRUCTURA s.n.m. (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("PROVINCIA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CIUDAD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("DIRECCION ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LATITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LATITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LATITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("N-S ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LONGITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LONGITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LONGITUD ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("E-W ");

                    //4B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO EQUIPO ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA EQUIPO ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO EQUIPO ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ANCHURA DE BANDA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE OPERACION (Watts) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE SALIDA (Watts) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SENSIBILIDAD ");

                    //3B
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO ANTENA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA ANTENA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO ANTENA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("RANGO DE FRECUENCIAS (MHz) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO ANTENA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POLARIZACION ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANACIA ANTENA (dBd) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA BASE-ANTENA (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("AZIMUT DE RADIACION MAXIMA (°) ");

                    //8B_8C
                    //SLIM
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM OCUPACIONAL (W/m2)");
                    // The two SLIM columns receive the limit pair that RNI chooses from the
                    // antenna's frequency range, either "10"/"2" or "50"/"10".
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM POBLACIONAL (W/m2)");

                    //RNI OCUPACIONAL
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("2");
                    // These hold the slant distances that RNI computes for horizontal offsets of
                    // 2, 5, 10, 20 and 50 m; their headers are the bare offsets.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("5");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("10");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("20");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("50");

                    //RNI OCUPACIONAL PARÁMETROS DE CÁLCULO
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANANCIA MAXIMA");
                    // PIRE is the power multiplied by the antenna gain converted from dB to a
                    // linear factor, as computed in RNI.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("PIRE");

                    //RNI OCUPACIONAL CÁLCULO
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("2 (m)");
                    // Power density at each slant distance, computed as PIRE divided by the area
                    // of a circle of that radius; RNI carries a worked example.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("5 (m)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("10 (m)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("20 (m)");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("50 (m)");

                    //8B_8C
                    //SLIM
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM OCUPACIONAL (W/m2) ");
                    // Second copy of the fifteen RNI columns, told apart from the first by the
                    // trailing space. The loop fills this copy from the second end's antenna and
                    // equipment, and the first copy from the first end's.
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM POBLACIONAL (W/m2) ");                    

                    //RNI POBLACIONAL
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("2 ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("5 ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("10 ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("20 ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("50 ");

                    //RNI POBLACIONAL PARÁMETROS DE CÁLCULO
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANANCIA MAXIMA ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("PIRE ");

                    //RNI POBLACIONAL CÁLCULO
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("2 (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("5 (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("10 (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("20 (m) ");
                    dsGrilla.Tables["grillaAplicacion"].Columns.Add("50 (m) ");



                    //llena de datos las columnas anteriores crear_sistemas

                    for (int i = 0; i < Clases.Persistencia.Lista9A.Count; i++)
                    {
                        // One link record drives one row; its codes for the structures, equipment
                        // and antennas on both ends are resolved through the helpers below.
                        Clases.Clase_9A s = Clases.Persistencia.Lista9A[i];
                        // Rows.Add with a single value puts i into the first column, TIPO DE
                        // TRAMITE, which the next assignment overwrites. The table starts empty
                        // and rows are appended in loop order, so the new row lands at index i and
                        // Rows[i] addresses it.
                        dsGrilla.Tables["grillaAplicacion"].Rows.Add(i);
                        //llenado 2A
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE TRAMITE"] = Clases.Persistencia.Lista1B[0].ObjetoSolicitud;
                        // Request type and usage come from the first Lista1B entry and repeat on
                        // every row. An empty Lista1B throws here, and the whole build falls to
                        // the catch.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE SISTEMA"] = Clases.Persistencia.Lista1B[0].TipoUso;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE CONFIGURACION"] = "Punto-Punto";
                        // Link number is the one-based loop position, so the third link reads "3"
                        // whatever order Lista9A holds.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["NUMERO DE ENLACE"] = (i+1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["BANDA DE FRECUENCIAS"] = s.BandaFrecuencia;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE OPERACION"] = s.TipoOperacion;
                        // Rewrites every '.' as ',', so a stored distance such as "12.5" is shown
                        // as "12,5".
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["DISTANCIA DEL ENLACE"] = s.NDistanciaEnlace.Replace('.',',');

                        //llenado 2B primer nodo
                        string[] nodos = this.AccesoEstructura(s.EstructuraAsociada1);
                        // Both ends get "W" in their E-W column; the structure lookup returns no
                        // longitude hemisphere to use instead.
                        string ubicacionLongitud = "W";
                        // Indices follow the slots AccesoEstructura fills: 0 name, 1 type, 2
                        // height, 4 to 6 location, 7 to 10 latitude and 11 to 13 longitude. Slot 3
                        // is never filled and slot 14 is not read here. A code with no matching
                        // structure leaves every slot null.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["NOMBRE DEL NODO 1"] = nodos[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE ESTRUCTURA"] = nodos[1];
                        // The registration column shows the code from the link record, not a value
                        // from the structure list, so it is filled even when no structure matched.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO DE REGISTRO"] = s.EstructuraAsociada1;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = nodos[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["PROVINCIA"] = nodos[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CIUDAD"] = nodos[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["DIRECCION"] = nodos[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GRADOS(°) LATITUD"] = nodos[7];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MINUTOS(') LATITUD"] = nodos[8];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SEGUNDOS(\") LATITUD"] = nodos[9];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["N-S"] = nodos[10];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GRADOS(°) LONGITUD"] = nodos[11];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MINUTOS(') LONGITUD"] = nodos[12];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SEGUNDOS(\") LONGITUD"] = nodos[13];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["E-W"] = ubicacionLongitud;


                        //llenado de 4B primero
                        string[] equipoSistema = this.AccesoEquipo(s.EquipoUtilizado1);
                        string AnchuraBanda = Regex.Replace(equipoSistema[4], "[^a-zA-z0-9 ]+", "");
                        // Equipment slots follow AccesoEquipo: 0 brand, 1 model, 2 bandwidth, 3
                        // catalog power and 4 sensitivity.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO EQUIPO"] = s.EquipoUtilizado1;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MARCA EQUIPO"] = equipoSistema[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MODELO EQUIPO"] = equipoSistema[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ANCHURA DE BANDA"] = equipoSistema[2];
                        // Operating power is the link's own maximum output figure, while the next
                        // column shows the catalog power. RNI uses the catalog value, so the
                        // exposure columns follow POTENCIA DE SALIDA rather than this column.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA DE OPERACION (Watts)"] = s.MaxPotenciaSalida1;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA DE SALIDA (Watts)"] = equipoSistema[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SENSIBILIDAD"] = equipoSistema[4];


                        //llenado de 3B primero
                        string[] antenaSistema = this.AccesoAntena(s.AntenaAsociada1);
                        // Antenna slots 0 to 7 follow the order AccesoAntena fills: brand, model,
                        // frequency range, type, polarization, gain, height and azimuth.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO ANTENA"] = s.AntenaAsociada1;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MARCA ANTENA"] = antenaSistema[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MODELO ANTENA"] = antenaSistema[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["RANGO DE FRECUENCIAS (MHz)"] = antenaSistema[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO ANTENA"] = antenaSistema[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POLARIZACION"] = antenaSistema[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GANACIA ANTENA (dBd)"] = antenaSistema[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ALTURA BASE-ANTENA (m)"] = antenaSistema[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["AZIMUT DE RADIACION MAXIMA (°)"] = antenaSistema[7];



                        // llenado 2B segundo nodo
                        string[] nodos2 = this.AccesoEstructura(s.EstructuraAsociada2);
                        // Second node of the link, taken from EstructuraAsociada2 and written to
                        // the trailing-space columns. It reuses ubicacionLongitud, so it is also
                        // marked "W".
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["NOMBRE DEL NODO 2"] = nodos2[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO DE ESTRUCTURA "] = nodos2[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO DE REGISTRO "] = s.EstructuraAsociada2;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ALTURA DE LA ESTRUCTURA s.n.m. (m) "] = nodos2[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["PROVINCIA "] = nodos2[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CIUDAD "] = nodos2[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["DIRECCION "] = nodos2[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GRADOS(°) LATITUD "] = nodos2[7];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MINUTOS(') LATITUD "] = nodos2[8];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SEGUNDOS(\") LATITUD "] = nodos2[9];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["N-S "] = nodos2[10];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GRADOS(°) LONGITUD "] = nodos2[11];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MINUTOS(') LONGITUD "] = nodos2[12];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SEGUNDOS(\") LONGITUD "] = nodos2[13];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["E-W "] = ubicacionLongitud;


                        //llenado de 4B segundo equipo
                        string[] equipoSistema2 = this.AccesoEquipo(s.EquipoUtilizado2);
                        // Second end's equipment, looked up the same way as the first and paired
                        // with MaxPotenciaSalida2 below.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO EQUIPO "] = s.EquipoUtilizado2;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MARCA EQUIPO "] = equipoSistema2[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MODELO EQUIPO "] = equipoSistema2[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ANCHURA DE BANDA "] = equipoSistema2[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA DE OPERACION (Watts) "] = s.MaxPotenciaSalida2;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA DE SALIDA (Watts) "] = equipoSistema2[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SENSIBILIDAD "] = equipoSistema2[4];

                        //llenado de 3B segundo antena
                        string[] antenaSistema2 = this.AccesoAntena(s.AntenaAsociada2);
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["CODIGO ANTENA "] = s.AntenaAsociada2;
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MARCA ANTENA "] = antenaSistema2[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["MODELO ANTENA "] = antenaSistema2[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["RANGO DE FRECUENCIAS (MHz) "] = antenaSistema2[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["TIPO ANTENA "] = antenaSistema2[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POLARIZACION "] = antenaSistema2[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GANACIA ANTENA (dBd) "] = antenaSistema2[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["ALTURA BASE-ANTENA (m) "] = antenaSistema2[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["AZIMUT DE RADIACION MAXIMA (°) "] = antenaSistema2[7];

                        //llenado SLIM
                        string[] SLIM_1 = RNI(s.AntenaAsociada1, s.EquipoUtilizado1);
                        // SLIM_1 is RNI's fifteen-slot result for the first end: slots 0 and 1 are
                        // the limits, 2 to 6 the slant distances, 7 to 9 power, gain in dBi and
                        // PIRE, and 10 to 14 the densities. When the antenna or equipment code has
                        // no match, every slot is null.
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SLIM OCUPACIONAL (W/m2)"] = SLIM_1[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SLIM POBLACIONAL (W/m2)"] = SLIM_1[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["2"] = SLIM_1[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["5"] = SLIM_1[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["10"] = SLIM_1[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["20"] = SLIM_1[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["50"] = SLIM_1[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA MAXIMA"] = SLIM_1[7];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GANANCIA MAXIMA"] = SLIM_1[8];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["PIRE"] = SLIM_1[9];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["2 (m)"] = SLIM_1[10];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["5 (m)"] = SLIM_1[11];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["10 (m)"] = SLIM_1[12];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["20 (m)"] = SLIM_1[13];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["50 (m)"] = SLIM_1[14];

                        // The same fifteen values for the second end, computed from its own
                        // antenna height, gain and catalog power.
                        string[] SLIM_2 = RNI(s.AntenaAsociada2, s.EquipoUtilizado2);
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SLIM OCUPACIONAL (W/m2) "] = SLIM_2[0];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["SLIM POBLACIONAL (W/m2) "] = SLIM_2[1];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["2 "] = SLIM_2[2];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["5 "] = SLIM_2[3];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["10 "] = SLIM_2[4];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["20 "] = SLIM_2[5];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["50 "] = SLIM_2[6];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["POTENCIA MAXIMA "] = SLIM_2[7];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["GANANCIA MAXIMA "] = SLIM_2[8];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["PIRE "] = SLIM_2[9];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["2 (m) "] = SLIM_2[10];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["5 (m) "] = SLIM_2[11];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["10 (m) "] = SLIM_2[12];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["20 (m) "] = SLIM_2[13];
                        dsGrilla.Tables["grillaAplicacion"].Rows[i]["50 (m) "] = SLIM_2[14];


                    }

                    //datagrill de la aplicacion, todas las columnas creadas, incluidas las de los sistemas guardados
                    dtg.ItemsSource = dsGrilla.Tables["grillaAplicacion"].DefaultView;
                }
            }
            catch (Exception)
            {

                // Catches every failure in the build, such as an empty Lista1B, a height or power
                // that double.Parse rejects in RNI, or a second attempt to add the table name.
                // Gain errors do not reach here, because GananciaDBI shows its own message and
                // returns 0.
                MessageBox.Show("Por favor ingrese todos los datos correspondientes al enlace P-P");
            }
        }

        /// <summary>
        /// Builds the point-to-multipoint table with the same headers as the point-to-point one,
        /// except that the link-number column is spelt NÚMERO, and binds it to dtg_PM. It has no
        /// try block, so exceptions go back to the caller.
        /// </summary>
        public void ConstruirExcel_PM()
        {
            // An empty circuit list creates nothing and leaves dtg_PM without an ItemsSource.
            if (Clases.Persistencia.Circuito9B.Count != 0)
            {
                

                //PARTE DE LA GRILLA
                dsGrillaPM.Tables.Add("grillaAplicacion");

                //creacion de columnas del data grill
                // 2a 
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE TRAMITE");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE SISTEMA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE CONFIGURACION");
                // This header carries an accent, unlike its point-to-point counterpart, so the two
                // tables differ in that one column name; the cell lookup below uses the accented
                // form.
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("NÚMERO DE ENLACE");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("BANDA DE FRECUENCIAS");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE OPERACION");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("DISTANCIA DEL ENLACE");



                // 2B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("NOMBRE DEL NODO 1");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTRUCTURA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO DE REGISTRO");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ALTURA DE LA ESTRUCTURA s.n.m. (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("PROVINCIA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CIUDAD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("DIRECCION");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LATITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LATITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LATITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("N-S");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LONGITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LONGITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LONGITUD");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("E-W");

                //4B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO EQUIPO");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MARCA EQUIPO");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MODELO EQUIPO");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ANCHURA DE BANDA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE OPERACION (Watts)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE SALIDA (Watts)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SENSIBILIDAD");

                //3B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO ANTENA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MARCA ANTENA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MODELO ANTENA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("RANGO DE FRECUENCIAS (MHz)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO ANTENA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POLARIZACION");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GANACIA ANTENA (dBd)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ALTURA BASE-ANTENA (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("AZIMUT DE RADIACION MAXIMA (°)");

                //2B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("NOMBRE DEL NODO 2");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTRUCTURA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO DE REGISTRO ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ALTURA DE LA ESTRUCTURA s.n.m. (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("PROVINCIA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CIUDAD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("DIRECCION ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LATITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LATITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LATITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("N-S ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GRADOS(°) LONGITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MINUTOS(') LONGITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SEGUNDOS(\") LONGITUD ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("E-W ");

                //4B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO EQUIPO ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MARCA EQUIPO ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MODELO EQUIPO ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ANCHURA DE BANDA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE OPERACION (Watts) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE SALIDA (Watts) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SENSIBILIDAD ");

                //3B
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("CODIGO ANTENA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MARCA ANTENA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("MODELO ANTENA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("RANGO DE FRECUENCIAS (MHz) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("TIPO ANTENA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POLARIZACION ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GANACIA ANTENA (dBd) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("ALTURA BASE-ANTENA (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("AZIMUT DE RADIACION MAXIMA (°) ");

                //8B_8C
                //SLIM
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SLIM OCUPACIONAL (W/m2)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SLIM POBLACIONAL (W/m2)");

                //RNI OCUPACIONAL
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("2");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("5");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("10");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("20");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("50");

                //RNI OCUPACIONAL PARÁMETROS DE CÁLCULO
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GANANCIA MAXIMA");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("PIRE");

                //RNI OCUPACIONAL CÁLCULO
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("2 (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("5 (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("10 (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("20 (m)");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("50 (m)");

                //8B_8C
                //SLIM
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SLIM OCUPACIONAL (W/m2) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("SLIM POBLACIONAL (W/m2) ");

                //RNI POBLACIONAL
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("2 ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("5 ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("10 ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("20 ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("50 ");

                //RNI POBLACIONAL PARÁMETROS DE CÁLCULO
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("GANANCIA MAXIMA ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("PIRE ");

                //RNI POBLACIONAL CÁLCULO
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("2 (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("5 (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("10 (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("20 (m) ");
                dsGrillaPM.Tables["grillaAplicacion"].Columns.Add("50 (m) ");
                // One-based running row count across all circuits; row-1 is the index of the row
                // being filled. With two circuits of 2 and 3 stations, rows 0 and 1 belong to
                // circuit 1 and rows 2 to 4 to circuit 2.
                int row = 1;
                //llena de datos las columnas anteriores crear_sistemas
                for (int s = 0; s < Clases.Persistencia.Circuito9B.Count; s++)
                {
                    // One row per fixed station, so a circuit with no stations adds no rows and
                    // its central data is never read.
                    for (int i = 0; i < Clases.Persistencia.Circuito9B[s].ListaEstacionesFijas9B.Count; i++)
                    {
                        // Every row of a circuit takes the central side from the first Lista9B
                        // entry. A circuit that has stations but an empty Lista9B throws here, and
                        // the exception reaches Main.
                        Clases.Clase_9B csb = Clases.Persistencia.Circuito9B[s].Lista9B[0];

                        // Adds a row with row-1 in its first column, which is overwritten next.
                        // Rows are only ever appended, so row-1 equals the new row's index.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows.Add(row-1);
                        //llenado 2A
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE TRAMITE"] = Clases.Persistencia.Lista1B[0].ObjetoSolicitud;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE SISTEMA"] = Clases.Persistencia.Lista1B[0].TipoUso;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE CONFIGURACION"] = "Punto-Multipunto";
                        // The link number names the circuit, not the station. In the example above
                        // it reads "SISTEMA MDBA 1" on two rows and "SISTEMA MDBA 2" on three.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["NÚMERO DE ENLACE"] = "SISTEMA MDBA " + (s + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["BANDA DE FRECUENCIAS"] = csb.BandaFrecuencia;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE OPERACION"] = csb.TipoOperacion;
                        // The station record for this row supplies the distance and everything on
                        // the second end.
                        Clases.ClaseEstacionesFijas_9B csef = Clases.Persistencia.Circuito9B[s].ListaEstacionesFijas9B[i];
                        // Distance is the station's distance to the central, with '.' rewritten as
                        // ',' as in the point-to-point table.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["DISTANCIA DEL ENLACE"] = csef.DistanciaCentralFija.Replace('.', ',');

                        //llenado 2B primer nodo
                        string[] nodos = this.AccesoEstructura(csb.EstructuraAsociada1);
                        // Fixed "W" for the E-W column of both ends, as in the point-to-point
                        // build.
                        string lon = "W";

                        // Node 1 is the central structure, so it repeats on every row of the same
                        // circuit.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["NOMBRE DEL NODO 1"] = nodos[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE ESTRUCTURA"] = nodos[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO DE REGISTRO"] = csb.EstructuraAsociada1;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = nodos[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["PROVINCIA"] = nodos[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CIUDAD"] = nodos[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["DIRECCION"] = nodos[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GRADOS(°) LATITUD"] = nodos[7];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MINUTOS(') LATITUD"] = nodos[8];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SEGUNDOS(\") LATITUD"] = nodos[9];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["N-S"] = nodos[10];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GRADOS(°) LONGITUD"] = nodos[11];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MINUTOS(') LONGITUD"] = nodos[12];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SEGUNDOS(\") LONGITUD"] = nodos[13];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["E-W"] = lon;

                        //llenado de 4B primero
                        string[] equipoSistema = this.AccesoEquipo(csb.EquipoUtilizado1);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO EQUIPO"] = csb.EquipoUtilizado1;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MARCA EQUIPO"] = equipoSistema[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MODELO EQUIPO"] = equipoSistema[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ANCHURA DE BANDA"] = equipoSistema[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA DE OPERACION (Watts)"] = csb.MaxPotenciaSalida1;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA DE SALIDA (Watts)"] = equipoSistema[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SENSIBILIDAD"] = equipoSistema[4];

                        //llenado de 3B primero
                        string[] antenaSistema = this.AccesoAntena(csb.AntenaAsociada1);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO ANTENA"] = csb.AntenaAsociada1;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MARCA ANTENA"] = antenaSistema[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MODELO ANTENA"] = antenaSistema[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["RANGO DE FRECUENCIAS (MHz)"] = antenaSistema[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO ANTENA"] = antenaSistema[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POLARIZACION"] = antenaSistema[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GANACIA ANTENA (dBd)"] = antenaSistema[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ALTURA BASE-ANTENA (m)"] = antenaSistema[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["AZIMUT DE RADIACION MAXIMA (°)"] = antenaSistema[7];

                        //fija
                        string[] fijas = this.AccesoEstructura(csef.EstructuraAsociada2);
                        // Node 2 is the fixed station's own structure, resolved through the same
                        // lookup and slot layout as node 1.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["NOMBRE DEL NODO 2"] = fijas[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO DE ESTRUCTURA "] = fijas[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO DE REGISTRO "] = csef.EstructuraAsociada2;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ALTURA DE LA ESTRUCTURA s.n.m. (m) "] = fijas[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["PROVINCIA "] = fijas[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CIUDAD "] = fijas[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["DIRECCION "] = fijas[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GRADOS(°) LATITUD "] = fijas[7];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MINUTOS(') LATITUD "] = fijas[8];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SEGUNDOS(\") LATITUD "] = fijas[9];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["N-S "] = fijas[10];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GRADOS(°) LONGITUD "] = fijas[11];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MINUTOS(') LONGITUD "] = fijas[12];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SEGUNDOS(\") LONGITUD "] = fijas[13];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["E-W "] = lon;

                        string[] equipoSistema2 = this.AccesoEquipo(csef.EquipoUtilizado2);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO EQUIPO "] = csef.EquipoUtilizado2;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MARCA EQUIPO "] = equipoSistema2[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MODELO EQUIPO "] = equipoSistema2[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ANCHURA DE BANDA "] = equipoSistema2[2];
                        // For the second end, operating power comes from the station record and
                        // catalog power from its equipment entry.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA DE OPERACION (Watts) "] = csef.MaxPotenciaSalida2;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA DE SALIDA (Watts) "] = equipoSistema2[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SENSIBILIDAD "] = equipoSistema2[4];

                        //llenado de 3B segundo antena
                        string[] antenaSistema2 = this.AccesoAntena(csef.AntenaAsociada2);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["CODIGO ANTENA "] = csef.AntenaAsociada2;
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MARCA ANTENA "] = antenaSistema2[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["MODELO ANTENA "] = antenaSistema2[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["RANGO DE FRECUENCIAS (MHz) "] = antenaSistema2[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["TIPO ANTENA "] = antenaSistema2[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POLARIZACION "] = antenaSistema2[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GANACIA ANTENA (dBd) "] = antenaSistema2[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["ALTURA BASE-ANTENA (m) "] = antenaSistema2[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["AZIMUT DE RADIACION MAXIMA (°) "] = antenaSistema2[7];

                        //llenado SLIM
                        string[] SLIM_1 = RNI(csb.AntenaAsociada1, csb.EquipoUtilizado1);
                        // The central end's RNI result depends only on the codes of the first
                        // Lista9B entry, so it is recomputed identically for each station of a
                        // circuit.
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SLIM OCUPACIONAL (W/m2)"] = SLIM_1[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SLIM POBLACIONAL (W/m2)"] = SLIM_1[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["2"] = SLIM_1[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["5"] = SLIM_1[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["10"] = SLIM_1[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["20"] = SLIM_1[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["50"] = SLIM_1[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA MAXIMA"] = SLIM_1[7];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GANANCIA MAXIMA"] = SLIM_1[8];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["PIRE"] = SLIM_1[9];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["2 (m)"] = SLIM_1[10];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["5 (m)"] = SLIM_1[11];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["10 (m)"] = SLIM_1[12];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["20 (m)"] = SLIM_1[13];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["50 (m)"] = SLIM_1[14];

                        // Per-station RNI from the station's own antenna and equipment.
                        string[] SLIM_2 = RNI(csef.AntenaAsociada2, csef.EquipoUtilizado2);
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SLIM OCUPACIONAL (W/m2) "] = SLIM_2[0];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["SLIM POBLACIONAL (W/m2) "] = SLIM_2[1];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["2 "] = SLIM_2[2];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["5 "] = SLIM_2[3];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["10 "] = SLIM_2[4];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["20 "] = SLIM_2[5];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["50 "] = SLIM_2[6];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["POTENCIA MAXIMA "] = SLIM_2[7];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["GANANCIA MAXIMA "] = SLIM_2[8];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["PIRE "] = SLIM_2[9];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["2 (m) "] = SLIM_2[10];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["5 (m) "] = SLIM_2[11];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["10 (m) "] = SLIM_2[12];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["20 (m) "] = SLIM_2[13];
                        dsGrillaPM.Tables["grillaAplicacion"].Rows[row-1]["50 (m) "] = SLIM_2[14];

                        // Advances to the next row; once both loops finish, the whole table is
                        // bound to dtg_PM in one step.
                        row++;
                    }
                }


                //datagrill de la aplicacion, todas las columnas creadas, incluidas las de los sistemas guardados
                dtg_PM.ItemsSource = dsGrillaPM.Tables["grillaAplicacion"].DefaultView;
                
            }

        }

        /// <summary>
        /// Collects whatever each grid currently displays and exports both as one workbook with the
        /// default name MDBA-PP. A grid that was never bound yields a column-less table, which
        /// Export leaves out.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            //funciona de igual manera con al sistema punto multipunto, se hace el llenado del data table de igual manera en caso de tenerlos
            DataTable dtA = new DataTable();
            // Both tables start with no columns, and Export reads that state as "no systems of
            // this kind".
            DataTable dtB = new DataTable();

            // Guards only against a missing grid control; an unbound grid still passes this check
            // and is handled by the catch.
            if (dtg != null)
            {
                try
                {
                    // ToTable copies the rows of the view into a new DataTable. With no
                    // ItemsSource, the cast gives null and ToTable throws a
                    // NullReferenceException, which is caught below.
                    dtA = ((DataView)dtg.ItemsSource).ToTable();
                }
                catch (Exception)
                {
                    // The message is informational only: dtA stays column-less and the export
                    // still goes ahead.
                    System.Windows.MessageBox.Show("No hay sistemas Punto-Punto", " ", MessageBoxButton.OK);
                }
            }
            if (dtg_PM != null)
            {
                try
                {
                    // Same copy for the point-to-multipoint grid, with the same outcome when it
                    // was never bound.
                    dtB = ((DataView)dtg_PM.ItemsSource).ToTable();
                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show("No hay sistemas Punto-Multipunto", " ", MessageBoxButton.OK);
                }
            }
            // Export runs even when both copies failed, in which case neither sheet is added.
            Export(dtA, dtB, "MDBA-PP");
        }

        /// <summary>
        /// Asks for a file name, then writes dtA and dtB as the worksheets "Punto-Punto" and
        /// "Punto-Multipunto" in a new ClosedXML workbook. A table with no columns gets no sheet.
        /// </summary>
        private void Export(DataTable dtA, DataTable dtB, string nombre)
        {
            // Default name and filter limit the dialog to .xlsx, and DefaultExt supplies the
            // extension when a bare name is typed.
            var saveFile = new Microsoft.Win32.SaveFileDialog() { FileName = nombre, DefaultExt = ".xlsx", Filter = "Excel Files(*.xlsx)|*.xlsx" };
            // ShowDialog returns a nullable bool. Anything other than true, such as a cancelled
            // dialog, skips both the export and the success message.
            if (saveFile.ShowDialog() == true)
            {
                // The using block disposes the workbook once it has been saved.
                using (var libro = new ClosedXML.Excel.XLWorkbook())
                {
                    // Column count is the test for "this grid was built", since a built table
                    // always carries its full column set.
                    if (dtA.Columns.Count != 0)
                        libro.Worksheets.Add(dtA, "Punto-Punto");
                    // Same rule for the point-to-multipoint sheet.
                    if (dtB.Columns.Count != 0)
                        libro.Worksheets.Add(dtB, "Punto-Multipunto");
                    // Writes the workbook to the path chosen in the dialog.
                    libro.SaveAs(saveFile.FileName);
                }
                // Shown after SaveAs returns, so it appears only when the file was written.
                MessageBox.Show("Exportación a Excel exitosa");
            }
        }

        /// <summary>
        /// Exports the point-to-point grid through the clipboard: it copies every cell with headers
        /// as text and writes that text to the chosen file.
        /// </summary>
        private void ExportToExcel()
        {
            // copy the datagrid selecting all
            DataGrid dataGrid1 = this.dtg;
            // Selects every cell because the copy command acts on the selection; the selection is
            // cleared again after the clipboard is read.
            dataGrid1.SelectAllCells();
            // Includes the header row, so the written text starts with the column names.
            dataGrid1.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
            // Runs the grid's copy command, which replaces the clipboard's current contents.
            ApplicationCommands.Copy.Execute(null, dataGrid1);
            // Reads back the text format placed by the copy, which the DataGrid writes as
            // tab-separated rows.
            String resultat = (string)Clipboard.GetData(DataFormats.Text);
            //paste the clipboard content into file
            dataGrid1.UnselectAllCells();
            // The filter offers .xls and .xlsx names; what is written is the copied text.
            Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog() { FileName = "MDBA_1", DefaultExt = ".xls ", Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx" };
            if (saveFile.ShowDialog() == true)
            {
                // StreamWriter creates or overwrites the file and writes UTF-8 by default; Close
                // flushes it.
                StreamWriter sw = new StreamWriter(saveFile.FileName);
                sw.WriteLine(resultat);
                sw.Close();
                // Shown once the writer has been closed.
                MessageBox.Show("Exportación a Excel exitosa");
            }
        }

        /// <summary>
        /// Finds a structure in Lista2A by its registration code and returns its fields in a fixed
        /// fifteen-slot array. The scan does not stop at a match, so with duplicate codes the last
        /// entry wins; with no match every slot stays null.
        /// </summary>
        private string[] AccesoEstructura(string codigoEstructura)
        {
            // Fifteen slots, so that indices match what the callers read; slot 3 is never set.
            string[] estructura = new string[15];
            foreach (var e in Clases.Persistencia.Lista2A)
            {
                // Exact, case-sensitive string comparison, so a code that differs only by case or
                // spacing finds nothing.
                if (codigoEstructura == e.RegistroEstructura)
                {
                    estructura[0] = e.NombreNodo;
                    // Type is converted with the invariant culture, so it renders the same on any
                    // machine.
                    estructura[1] = e.TipoEstructura.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    estructura[2] = e.AlturaEstructura;
                    estructura[4] = e.Provincia;
                    estructura[5] = e.Canton;
                    estructura[6] = e.Localidad;
                    estructura[7] = e.GradoLatitud;
                    estructura[8] = e.MinutoLatitud;
                    estructura[9] = e.SegundoLatitud;
                    estructura[10] = e.UbicacionLatitud;
                    estructura[11] = e.GradoLongitud;
                    estructura[12] = e.MinutoLongitud;
                    estructura[13] = e.SegundoLongitud;
                    // Slot 14 repeats the height from slot 2; the callers read only slots 0 to 13.
                    estructura[14] = e.AlturaEstructura.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

            }
            return estructura;
        }

        /// <summary>
        /// Equipment lookup in Lista4A by NEquipo into five slots: brand, model, bandwidth, power
        /// and sensitivity. The last match wins, and no match gives all nulls.
        /// </summary>
        private string[] AccesoEquipo(string codigoEquipo)
        {
            string[] equipo = new string[5];
            foreach (var e in Clases.Persistencia.Lista4A)
            {
                if (codigoEquipo == e.NEquipo)
                {
                    equipo[0] = e.Marca;
                    equipo[1] = e.Modelo;
                    equipo[2] = e.AnchodeBanda;
                    equipo[3] = e.Potencia;
                    equipo[4] = e.Sencibilidad;
                }

            }
            return equipo;
        }

        /// <summary>
        /// Antenna lookup in Lista3A by Codigo into eight slots, with the same last-match and
        /// all-null rules as the other lookups.
        /// </summary>
        private string[] AccesoAntena(string codigoAntena)
        {
            string[] antena = new string[8];
            foreach (var e in Clases.Persistencia.Lista3A)
            {
                if (codigoAntena == e.Codigo)
                {
                    antena[0] = e.Marca;
                    antena[1] = e.Modelo;
                    antena[2] = e.RangoFrecuencias;
                    antena[3] = e.Tipo;
                    antena[4] = e.Polarizacion;
                    antena[5] = e.Ganancia;
                    antena[6] = e.Altura;
                    antena[7] = e.Azimut;
                }

            }
            return antena;
        }

        /// <summary>
        /// Converts a gain string of the form "&lt;number&gt; &lt;unit&gt;" to dBi. It adds 2.15
        /// when the unit is "dbd" and takes the number as it stands for any other unit. Errors are
        /// reported with a message box and yield 0.
        /// </summary>
        private double GananciaDBI(string ganancia)
        {
            double dbi = 0;
            try
            {
                // Splits on single spaces, so "15 dbd" gives ["15", "dbd"]. Two spaces between
                // number and unit leave an empty second token, which is then treated as a non-dbd
                // unit.
                string[] ganancias = ganancia.Split(' ');
                // An empty string gives 0 with no message, because it never reaches the unit
                // token. A lone number without a unit makes ganancias[1] throw and falls to the
                // catch.
                if (ganancia != "")
                {
                    
                    // The unit check is case-sensitive: "15 dbd" becomes 17.15, while "15 dBd" is
                    // taken as 15.
                    if (ganancias[1] == "dbd")
                    {
                            dbi = Convert.ToDouble(ganancias[0].Replace(".", ",")) + 2.15;
                    }
                    else
                    {
                        dbi = Convert.ToDouble(ganancias[0].Replace(".", ","));
                    }
                }
            }
            catch (Exception)
            {
                // Also shown for a null gain or a number that does not parse; the caller continues
                // with a gain of 0 dBi.
                MessageBox.Show("Asegúrese de que la antena tenga ganancia."); 
            }
            return dbi;
        }

        /// <summary>
        /// Computes exposure figures for one antenna–equipment pair into fifteen string slots, all
        /// formatted with the current culture. Every antenna is scanned against every equipment
        /// entry, and the slots are filled for each pair whose codes both match. The last matching
        /// pair therefore wins, and no match returns all nulls.
        /// </summary>
        private string[] RNI(string codigoAntena, string codigoEquipo)
        {
            string[] rni = new string[15];
            // The nested scan tries every Lista3A entry against every Lista4A entry, so its cost
            // grows with the product of the two list sizes.
            foreach (var e in Clases.Persistencia.Lista3A)
            {
                foreach (var j in Clases.Persistencia.Lista4A)
                {
                    if (codigoAntena == e.Codigo && codigoEquipo == j.NEquipo)
                    {
                        string banda = e.RangoFrecuencias;
                        // Antenna height is parsed with the current culture and without the
                        // dot-to-comma rewrite used for power; a value it rejects throws out of
                        // RNI.
                        double h = double.Parse(e.Altura);
                        // Gain failures are handled inside GananciaDBI and come back as 0 dBi,
                        // which gives a PIRE equal to the bare power.
                        double ganantena = GananciaDBI(e.Ganancia);
                        // Catalog power after rewriting '.' as ','. This is the equipment's
                        // Potencia, not the link's operating power.
                        double potencia = double.Parse(j.Potencia.Replace(".", ","));


                        // Exact string comparison on the frequency range: only these five
                        // spellings select the higher pair. "2400-2483,5" or a range with added
                        // spaces falls into the first branch.
                        if (banda != "2400-2483.5" && banda != "5150-5250" && banda != "5200-5350" && banda != "5470-5725" && banda != "5725-5850")
                        {

                            // Limit pair for any range not in the list: "10" in slot 0 and "2" in
                            // slot 1.
                            rni[0] = "10";
                            rni[1] = "2";
                        }
                        else
                        {
                            // Limit pair for the listed ranges: "50" in slot 0 and "10" in slot 1.
                            rni[0] = "50";
                            rni[1] = "10";
                        }

                        // Slant distance from the antenna at height h to a point 1.5 m above
                        // ground at each horizontal offset. With h = 21.5 the vertical leg is 20,
                        // giving about 20.1, 20.62, 22.36, 28.28 and 53.85 m. When h equals 1.5,
                        // the distances equal the offsets.
                        double res2m = Math.Sqrt(Math.Pow(2, 2) + Math.Pow((h - 1.5), 2));
                        double res5m = Math.Sqrt(Math.Pow(5, 2) + Math.Pow((h - 1.5), 2));
                        double res10m = Math.Sqrt(Math.Pow(10, 2) + Math.Pow((h - 1.5), 2));
                        double res20m = Math.Sqrt(Math.Pow(20, 2) + Math.Pow((h - 1.5), 2));
                        double res50m = Math.Sqrt(Math.Pow(50, 2) + Math.Pow((h - 1.5), 2));


                        // "#.##" keeps up to two decimals and drops trailing zeros, so 20.0998
                        // becomes "20.1"; values below 1 lose their leading zero.
                        rni[2] = res2m.ToString("#.##");
                        rni[3] = res5m.ToString("#.##");
                        rni[4] = res10m.ToString("#.##");
                        rni[5] = res20m.ToString("#.##");
                        rni[6] = res50m.ToString("#.##");

                        // PIRE is the power times the gain converted from dB to a factor: 1 W with
                        // 17.15 dBi gives 1 × 10^1.715, about 51.88 W.
                        double PIRE = potencia * (Math.Pow(10, ganantena / 10));

                        // Slots 7 to 9 record the inputs and PIRE with up to four decimals.
                        rni[7] = potencia.ToString("#.####");
                        rni[8] = ganantena.ToString("#.####");
                        rni[9] = PIRE.ToString("#.####");

                        // Area of a circle whose radius is the slant distance; for 28.28 m that is
                        // π × 800, about 2513.3 m².
                        double ared2 = Math.PI * (Math.Pow(res2m, 2));
                        double ared5 = Math.PI * (Math.Pow(res5m, 2));
                        double ared10 = Math.PI * (Math.Pow(res10m, 2));
                        double ared20 = Math.PI * (Math.Pow(res20m, 2));
                        double ared50 = Math.PI * (Math.Pow(res50m, 2));

                        // Density is PIRE over that area; continuing the example, 51.88 / 2513.3
                        // is about 0.02064.
                        double rued2 = PIRE / ared2;
                        double rued5 = PIRE / ared5;
                        double rued10 = PIRE / ared10;
                        double rued20 = PIRE / ared20;
                        double rued50 = PIRE / ared50;

                        // Densities at 2, 5 and 10 m keep four decimals. With "#" formats, a value
                        // under 0.00005 prints as an empty string.
                        rni[10] = rued2.ToString("#.####");
                        rni[11] = rued5.ToString("#.####");
                        rni[12] = rued10.ToString("#.####");
                        // The 20 m and 50 m densities keep five decimals, so the example's
                        // 0.020642 shows as ".02064", or ",02064" under a comma culture.
                        rni[13] = rued20.ToString("#.#####");
                        rni[14] = rued50.ToString("#.#####");


                    }

                }

            }
            // Returned even when no pair matched, in which case every slot is null.
            return rni;
        }
    }
}
