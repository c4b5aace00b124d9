/*
 * Builds an on-screen table of every station in the circuits held in Clases.Persistencia and lets
 * the user save that table as an Excel workbook. When the window loads, ConstruirExcel creates one
 * row per repeater, fixed, portable and mobile station of each circuit. Each row takes its
 * circuit-wide values from the circuit's first Lista5A entry and resolves structure, equipment and
 * antenna codes by scanning Lista2A, Lista4A and Lista3A. For repeaters and fixed stations it also
 * calls RNI, which turns antenna height, gain and equipment power into limits, distances, PIRE and
 * power densities, all as formatted strings. The table is bound to dtg through its DefaultView,
 * and the export button copies that view into a DataTable that ClosedXML writes to one worksheet.
 * The helpers return fixed-size string arrays read by position, so the slot order they fill must
 * match the indexes ConstruirExcel reads.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace App_Escritorio
{
    public partial class ExcelMT : Window
    {
        /// <summary>
        /// Holds the one table built by ConstruirExcel; it lives as long as the window, so the
        /// DefaultView bound to the grid stays backed by it while the user views and exports.
        /// </summary>
        System.Data.DataSet dsGrilla = new System.Data.DataSet();
        /// <summary>
        /// Only runs the generated XAML setup; the grid is filled later by ConstruirExcel, called
        /// from WindowLoaded.
        /// </summary>
        public ExcelMT()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Exports whatever the grid currently shows. If ConstruirExcel found no circuits,
        /// ItemsSource was never set, so the empty table created below is what gets exported.
        /// </summary>
        private void btnExcel_Click(object sender, RoutedEventArgs e)
        {
            // Starts empty so the export still receives a table when the grid has no source.
            System.Data.DataTable dtGrillaLocal = new System.Data.DataTable();
            if (dtg.ItemsSource != null)
            {
                // The only value this class assigns to ItemsSource is a DataView, so the cast
                // holds; ToTable copies the view's rows into a new standalone table rather than
                // handing over the backing one.
                dtGrillaLocal = ((System.Data.DataView)dtg.ItemsSource).ToTable();
            }
            // The same string serves as the suggested file name and as the worksheet name.
            Export(dtGrillaLocal, "MT-RDV");
        }
        /// <summary>
        /// Asks for a target path and writes the table as a single worksheet; if the dialog is
        /// cancelled nothing is written and no message appears.
        /// </summary>
        private void Export(System.Data.DataTable tabla, string nombre)
        {
            // DefaultExt and Filter steer the user to .xlsx, and FileName starts as nombre, so
            // accepting the default with MT-RDV saves MT-RDV.xlsx.
            var saveFile = new Microsoft.Win32.SaveFileDialog() { FileName = nombre, DefaultExt = ".xlsx", Filter = "Excel Files(*.xlsx)|*.xlsx" };
            // ShowDialog returns a nullable bool; comparing with true treats both false and null
            // as a cancel.
            if (saveFile.ShowDialog() == true)
            {
                // The workbook is disposed when the using block ends, after SaveAs has written the
                // file.
                using (var libro = new ClosedXML.Excel.XLWorkbook())
                {
                    // ClosedXML builds the sheet from the table, with the column names forming the
                    // header row.
                    libro.Worksheets.Add(tabla, nombre);
                    libro.SaveAs(saveFile.FileName);
                }
                // Reached only after SaveAs returns; an exception from SaveAs skips this message.
                MessageBox.Show("Exportación a Excel exitosa");
            }
        }
        /// <summary>
        /// Builds the grid once the window has loaded. Data is read from Clases.Persistencia at
        /// that moment and copied into rows, so later changes to those lists do not show until a
        /// new window is built.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            ConstruirExcel();
        }
        /// <summary>
        /// Flattens every circuit into rows of grillaAplicacion and binds the result to dtg. Within
        /// a circuit, rows come in the order repeaters, fixed, portable, mobile. For example, a
        /// circuit with 2 repeaters and 1 mobile yields rows 0 and 1 for the repeaters and row 2
        /// for the mobile. When Circuitos5A is empty nothing is built and dtg keeps no source.
        /// </summary>
        public void ConstruirExcel()
        {
            if (Clases.Persistencia.Circuitos5A.Count != 0)
            {
                // Adding a table whose name already exists in a DataSet raises an exception, so
                // this runs once per ExcelMT instance.
                dsGrilla.Tables.Add("grillaAplicacion");
                // Columns are created without a type, so each holds strings and every value
                // assigned below is stored as text. These names are also the keys used at each
                // assignment, so renaming a column here needs the same change everywhere it is
                // filled.
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("No. CIRCUITO");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODO DE OPERACION");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("FRECUENCIA TX (MHz)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("FRECUENCIA RX (MHz)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SEPARACION TX/RX");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA DE OPERACION (Watts)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("ANCHURA DE BANDA (kHz)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("CLASE DE EMISIÓN");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("AREAS DE OPERACIÓN");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("INDICATIVO");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("AC. (A,M,I,E)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA EFECTIVA DE ANTENA (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO DE ESTRUCTURA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTRUCTURA DE SOPORTE");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA DE LA ESTRUCTURA s.n.m. (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("PROVINCIA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("CANTON");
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
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO EQUIPO ASOCIADO");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO DE ESTACIÓN");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA EQUIPO");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO EQUIPO");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA DEL EQUIPO (Watts)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SENSIBILIDAD (mV) o (dBm)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("CODIGO ANTENA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("MARCA ANTENA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("MODELO ANTENA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("RANGO DE FRECUENCIAS (MHz)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("TIPO ANTENA");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("POLARIZACION");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANACIA ANTENA (dBd)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("ALTURA BASE-ANTENA (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("AZIMUT DE RADIACION MAXIMA (°)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("ANGULO DE ELEVACION (°)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SOBREPASA LIMITES POBLACIONAL");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SOBREPASA LIMITES OCUPACIONAL");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM OCUPACIONAL (W/m2)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("SLIM POBLACIONAL (W/m2)");
                // These five columns receive the slant distances RNI computes for horizontal
                // offsets of 2, 5, 10, 20 and 50 m, from slots 2 to 6.
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("2");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("5");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("10");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("20");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("50");
                // Maximum power, gain in dBi and PIRE come from RNI slots 7, 8 and 9.
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("POTENCIA MAXIMA (W)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("GANANCIA MAXIMA (dBi)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("PIRE (W)");
                // These columns receive the power densities from RNI slots 10 to 14, one for each
                // horizontal offset from 2 to 50 m.
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("2 (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("5 (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("10 (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("20 (m)");
                dsGrilla.Tables["grillaAplicacion"].Columns.Add("50 (m)");
                // k is always one more than the number of rows added so far across all circuits
                // and station types, so k - 1 is the index of the row about to be appended. It is
                // not reset per circuit.
                int k = 1;
                // Circuits are read by position, and each of a circuit's four station lists is
                // checked for null separately.
                for (int i = 0; i < Clases.Persistencia.Circuitos5A.Count; i++)
                {
                    // circuito is the same element that the portable and mobile loops below reach
                    // again through Circuitos5A[i].
                    Clases.Circuito5A circuito = Clases.Persistencia.Circuitos5A[i];
                    // Circuit-wide values come from the first entry of Lista5A only, so each
                    // circuit needs at least one entry there before any of its rows can be
                    // written.
                    Clases.Clase_5A clase5A = Clases.Persistencia.Circuitos5A[i].Lista5A[0];
                    // A null list is skipped, and an empty list also adds no rows.
                    if (circuito.ListaRepetidoras5A != null)
                    {
                        for (int j = 0; j < circuito.ListaRepetidoras5A.Count; j++)
                        {
                            Clases.Repetidoras_5A repetidora = circuito.ListaRepetidoras5A[j];
                            // Rows.Add with one value creates a row and puts k - 1 into the first
                            // column, No. CIRCUITO, which the next line overwrites; the new row
                            // sits at index k - 1. Example: with 3 rows already present, k is 4
                            // and the row lands at index 3.
                            dsGrilla.Tables["grillaAplicacion"].Rows.Add(k - 1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["No. CIRCUITO"] = clase5A.NCircuito;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODO DE OPERACION"] = clase5A.ModoOperacion;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA TX (MHz)"] = clase5A.BandaTX;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA RX (MHz)"] = clase5A.BandaRx;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEPARACION TX/RX"] = clase5A.BandaFrecuencia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA DE OPERACION (Watts)"] = clase5A.PotenciaSalida;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANCHURA DE BANDA (kHz)"] = clase5A.AnchuraBanda;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CLASE DE EMISIÓN"] = clase5A.ClaseEmision;
                            // AREAS DE OPERACIÓN takes the circuit's province, while the PROVINCIA
                            // column further down takes the structure's province.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AREAS DE OPERACIÓN"] = clase5A.Provincia;
                            // Returns a 15-slot array; every slot stays null when no structure in
                            // Lista2A carries this code.
                            string[] estructuraRepetidora = AccesoEstructura(repetidora.EstructuraAsociadaRepetidora);
                            // The longitude hemisphere is set to W for every repeater and fixed
                            // station instead of being read from the structure, while N-S does
                            // come from structure slot 10.
                            string ubicacionLongitud = "W";
                            // From here on, values come from the repeater itself and from the
                            // records its codes point to.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["INDICATIVO"] = repetidora.IndicativoRepetidora;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AC. (A,M,I,E)"] = repetidora.AcRepetidora;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA EFECTIVA DE ANTENA (m)"] = repetidora.AlturaAntenaRepetidora;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO DE ESTRUCTURA"] = repetidora.EstructuraAsociadaRepetidora;
                            // Structure slots 1, 2 and 4 to 13 map to these columns; slots 0, 3
                            // and 14 are not read here.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTRUCTURA DE SOPORTE"] = estructuraRepetidora[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = estructuraRepetidora[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PROVINCIA"] = estructuraRepetidora[4];
                            // CIUDAD and CANTON both take slot 5, which AccesoEstructura fills
                            // from the structure's Canton; slot 6, its Localidad, goes to
                            // DIRECCION.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CIUDAD"] = estructuraRepetidora[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CANTON"] = estructuraRepetidora[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["DIRECCION"] = estructuraRepetidora[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LATITUD"] = estructuraRepetidora[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LATITUD"] = estructuraRepetidora[8];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LATITUD"] = estructuraRepetidora[9];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["N-S"] = estructuraRepetidora[10];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LONGITUD"] = estructuraRepetidora[11];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LONGITUD"] = estructuraRepetidora[12];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LONGITUD"] = estructuraRepetidora[13];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["E-W"] = ubicacionLongitud;
                            // Equipment details are looked up by code in Lista4A; slot 4, the
                            // equipment type, is filled but not placed in any column.
                            string[] equipoRepetidora = AccesoEquipo(repetidora.EquipoUtilizadoRepetidora);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO EQUIPO ASOCIADO"] = repetidora.EquipoUtilizadoRepetidora;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTACIÓN"] = "Repetidora";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA EQUIPO"] = equipoRepetidora[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO EQUIPO"] = equipoRepetidora[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA DEL EQUIPO (Watts)"] = equipoRepetidora[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SENSIBILIDAD (mV) o (dBm)"] = equipoRepetidora[3];
                            // Only the first associated antenna code is used, both for this lookup
                            // and for the RNI figures.
                            string[] antenaRepetidora = AccesoAntena(repetidora.AntenaAsociadaRepetidora1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO ANTENA"] = repetidora.AntenaAsociadaRepetidora1;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA ANTENA"] = antenaRepetidora[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO ANTENA"] = antenaRepetidora[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["RANGO DE FRECUENCIAS (MHz)"] = antenaRepetidora[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO ANTENA"] = antenaRepetidora[3];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POLARIZACION"] = antenaRepetidora[4];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANACIA ANTENA (dBd)"] = antenaRepetidora[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA BASE-ANTENA (m)"] = antenaRepetidora[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AZIMUT DE RADIACION MAXIMA (°)"] = antenaRepetidora[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANGULO DE ELEVACION (°)"] = antenaRepetidora[8];
                            // RNI needs both the antenna code and the equipment code to match
                            // records; if either finds nothing, every slot it returns is null.
                            string[] rniRepetidora = RNI(repetidora.AntenaAsociadaRepetidora1, repetidora.EquipoUtilizadoRepetidora);
                            // Both exceedance columns are left empty for every station type,
                            // because no comparison against the limits is made in this method.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES POBLACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES OCUPACIONAL"] = "";
                            // Slot 0 is the occupational limit and slot 1 the population limit,
                            // for example 10 and 2 outside the listed bands.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM OCUPACIONAL (W/m2)"] = rniRepetidora[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM POBLACIONAL (W/m2)"] = rniRepetidora[1];
                            // Distances arrive as text already formatted by RNI, so the grid and
                            // the export show them exactly as RNI rounded them.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2"] = rniRepetidora[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5"] = rniRepetidora[3];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10"] = rniRepetidora[4];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20"] = rniRepetidora[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50"] = rniRepetidora[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA (W)"] = rniRepetidora[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANANCIA MAXIMA (dBi)"] = rniRepetidora[8];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PIRE (W)"] = rniRepetidora[9];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2 (m)"] = rniRepetidora[10];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5 (m)"] = rniRepetidora[11];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10 (m)"] = rniRepetidora[12];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20 (m)"] = rniRepetidora[13];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50 (m)"] = rniRepetidora[14];
                            k++;
                        }
                    }
                    // Fixed stations use the same layout as repeaters, differing only in where
                    // each value comes from and in leaving ALTURA EFECTIVA DE ANTENA empty.
                    if (circuito.ListaFijas5A != null)
                    {
                        for (int j = 0; j < circuito.ListaFijas5A.Count; j++)
                        {
                            Clases.Fijas_5A fija = circuito.ListaFijas5A[j];
                            // The row index continues from wherever the repeater loop left k, so
                            // fixed rows follow the same circuit's repeaters without gaps.
                            dsGrilla.Tables["grillaAplicacion"].Rows.Add(k - 1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["No. CIRCUITO"] = clase5A.NCircuito;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODO DE OPERACION"] = clase5A.ModoOperacion;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA TX (MHz)"] = clase5A.BandaTX;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA RX (MHz)"] = clase5A.BandaRx;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEPARACION TX/RX"] = clase5A.BandaFrecuencia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA DE OPERACION (Watts)"] = clase5A.PotenciaSalida;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANCHURA DE BANDA (kHz)"] = clase5A.AnchuraBanda;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CLASE DE EMISIÓN"] = clase5A.ClaseEmision;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AREAS DE OPERACIÓN"] = clase5A.Provincia;
                            string[] estructuraFija = AccesoEstructura(fija.EstructuraAsociadaFija);
                            string ubicacionLongitud = "W";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["INDICATIVO"] = fija.IndicativoFija;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AC. (A,M,I,E)"] = fija.AcFija;
                            // Fixed stations have no effective antenna height in this table; the
                            // cell gets an empty string.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA EFECTIVA DE ANTENA (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO DE ESTRUCTURA"] = fija.EstructuraAsociadaFija;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTRUCTURA DE SOPORTE"] = estructuraFija[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = estructuraFija[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PROVINCIA"] = estructuraFija[4];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CIUDAD"] = estructuraFija[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CANTON"] = estructuraFija[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["DIRECCION"] = estructuraFija[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LATITUD"] = estructuraFija[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LATITUD"] = estructuraFija[8];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LATITUD"] = estructuraFija[9];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["N-S"] = estructuraFija[10];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LONGITUD"] = estructuraFija[11];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LONGITUD"] = estructuraFija[12];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LONGITUD"] = estructuraFija[13];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["E-W"] = ubicacionLongitud;
                            string[] equipoFija = AccesoEquipo(fija.EquipoUtilizadoFija);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO EQUIPO ASOCIADO"] = fija.EquipoUtilizadoFija;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTACIÓN"] = "Fija";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA EQUIPO"] = equipoFija[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO EQUIPO"] = equipoFija[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA DEL EQUIPO (Watts)"] = equipoFija[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SENSIBILIDAD (mV) o (dBm)"] = equipoFija[3];
                            string[] antenaFija = AccesoAntena(fija.AntenaAsociadaFija1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO ANTENA"] = fija.AntenaAsociadaFija1;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA ANTENA"] = antenaFija[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO ANTENA"] = antenaFija[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["RANGO DE FRECUENCIAS (MHz)"] = antenaFija[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO ANTENA"] = antenaFija[3];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POLARIZACION"] = antenaFija[4];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANACIA ANTENA (dBd)"] = antenaFija[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA BASE-ANTENA (m)"] = antenaFija[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AZIMUT DE RADIACION MAXIMA (°)"] = antenaFija[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANGULO DE ELEVACION (°)"] = antenaFija[8];
                            // Same exposure figures as for repeaters, computed from the fixed
                            // station's first antenna and its equipment.
                            string[] rniFija = RNI(fija.AntenaAsociadaFija1, fija.EquipoUtilizadoFija);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES POBLACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES OCUPACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM OCUPACIONAL (W/m2)"] = rniFija[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM POBLACIONAL (W/m2)"] = rniFija[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2"] = rniFija[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5"] = rniFija[3];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10"] = rniFija[4];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20"] = rniFija[5];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50"] = rniFija[6];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA (W)"] = rniFija[7];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANANCIA MAXIMA (dBi)"] = rniFija[8];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PIRE (W)"] = rniFija[9];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2 (m)"] = rniFija[10];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5 (m)"] = rniFija[11];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10 (m)"] = rniFija[12];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20 (m)"] = rniFija[13];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50 (m)"] = rniFija[14];
                            k++;
                        }
                    }
                    // Portable stations carry no structure or antenna, so only the circuit,
                    // indicative, AC and equipment columns receive data; every other column is set
                    // to an empty string.
                    if (Clases.Persistencia.Circuitos5A[i].ListaPortatiles5A != null)
                    {
                        for (int j = 0; j < Clases.Persistencia.Circuitos5A[i].ListaPortatiles5A.Count; j++)
                        {
                            Clases.Portatiles_5A portatil = Clases.Persistencia.Circuitos5A[i].ListaPortatiles5A[j];
                            dsGrilla.Tables["grillaAplicacion"].Rows.Add(k - 1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["No. CIRCUITO"] = clase5A.NCircuito;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODO DE OPERACION"] = clase5A.ModoOperacion;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA TX (MHz)"] = clase5A.BandaTX;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA RX (MHz)"] = clase5A.BandaRx;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEPARACION TX/RX"] = clase5A.BandaFrecuencia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA DE OPERACION (Watts)"] = clase5A.PotenciaSalida;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANCHURA DE BANDA (kHz)"] = clase5A.AnchuraBanda;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CLASE DE EMISIÓN"] = clase5A.ClaseEmision;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AREAS DE OPERACIÓN"] = clase5A.Provincia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["INDICATIVO"] = portatil.IndicativoPortatil;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AC. (A,M,I,E)"] = portatil.AcPortatil;
                            // Structure and location columns stay blank for portables because no
                            // structure code is looked up for them.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA EFECTIVA DE ANTENA (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO DE ESTRUCTURA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTRUCTURA DE SOPORTE"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PROVINCIA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CIUDAD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CANTON"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["DIRECCION"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["N-S"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["E-W"] = "";
                            // Equipment is the only lookup made for a portable station.
                            string[] equipoPortatil = AccesoEquipo(portatil.EquipoUtilizadoPortatil);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO EQUIPO ASOCIADO"] = portatil.EquipoUtilizadoPortatil;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTACIÓN"] = "Portátil";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA EQUIPO"] = equipoPortatil[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO EQUIPO"] = equipoPortatil[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA DEL EQUIPO (Watts)"] = equipoPortatil[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SENSIBILIDAD (mV) o (dBm)"] = equipoPortatil[3];
                            // With no antenna, RNI is not called, so the antenna and exposure
                            // columns are left blank.
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["RANGO DE FRECUENCIAS (MHz)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POLARIZACION"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANACIA ANTENA (dBd)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA BASE-ANTENA (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AZIMUT DE RADIACION MAXIMA (°)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANGULO DE ELEVACION (°)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES POBLACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES OCUPACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM OCUPACIONAL (W/m2)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM POBLACIONAL (W/m2)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA (W)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANANCIA MAXIMA (dBi)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PIRE (W)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50 (m)"] = "";
                            k++;
                        }
                    }
                    // Mobile rows are built in the same way as portable rows: only the equipment
                    // lookup runs and the rest is blank.
                    if (Clases.Persistencia.Circuitos5A[i].ListaMoviles5A != null)
                    {
                        for (int j = 0; j < Clases.Persistencia.Circuitos5A[i].ListaMoviles5A.Count; j++)
                        {
                            Clases.Moviles_5A movil = Clases.Persistencia.Circuitos5A[i].ListaMoviles5A[j];
                            dsGrilla.Tables["grillaAplicacion"].Rows.Add(k - 1);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["No. CIRCUITO"] = clase5A.NCircuito;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODO DE OPERACION"] = clase5A.ModoOperacion;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA TX (MHz)"] = clase5A.BandaTX;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["FRECUENCIA RX (MHz)"] = clase5A.BandaRx;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEPARACION TX/RX"] = clase5A.BandaFrecuencia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA DE OPERACION (Watts)"] = clase5A.PotenciaSalida;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANCHURA DE BANDA (kHz)"] = clase5A.AnchuraBanda;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CLASE DE EMISIÓN"] = clase5A.ClaseEmision;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AREAS DE OPERACIÓN"] = clase5A.Provincia;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["INDICATIVO"] = movil.IndicativoMovil;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AC. (A,M,I,E)"] = movil.AcMovil;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA EFECTIVA DE ANTENA (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO DE ESTRUCTURA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTRUCTURA DE SOPORTE"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA DE LA ESTRUCTURA s.n.m. (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PROVINCIA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CIUDAD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CANTON"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["DIRECCION"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LATITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["N-S"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GRADOS(°) LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MINUTOS(') LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SEGUNDOS(\") LONGITUD"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["E-W"] = "";
                            string[] equipoMovil = AccesoEquipo(movil.EquipoUtilizadoMovil);
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO EQUIPO ASOCIADO"] = movil.EquipoUtilizadoMovil;
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO DE ESTACIÓN"] = "Móvil";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA EQUIPO"] = equipoMovil[0];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO EQUIPO"] = equipoMovil[1];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA DEL EQUIPO (Watts)"] = equipoMovil[2];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SENSIBILIDAD (mV) o (dBm)"] = equipoMovil[3];
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["CODIGO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MARCA ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["MODELO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["RANGO DE FRECUENCIAS (MHz)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["TIPO ANTENA"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POLARIZACION"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANACIA ANTENA (dBd)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ALTURA BASE-ANTENA (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["AZIMUT DE RADIACION MAXIMA (°)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["ANGULO DE ELEVACION (°)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES POBLACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SOBREPASA LIMITES OCUPACIONAL"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM OCUPACIONAL (W/m2)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["SLIM POBLACIONAL (W/m2)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["POTENCIA MAXIMA (W)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["GANANCIA MAXIMA (dBi)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["PIRE (W)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["2 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["5 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["10 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["20 (m)"] = "";
                            dsGrilla.Tables["grillaAplicacion"].Rows[k - 1]["50 (m)"] = "";
                            k++;
                        }
                    }
                }
                // The grid binds to the table's DefaultView, and btnExcel_Click casts ItemsSource
                // back to DataView, so this binding type and the export cast must stay in step.
                dtg.ItemsSource = dsGrilla.Tables["grillaAplicacion"].DefaultView;
            }
        }
        /// <summary>
        /// Finds the structure whose RegistroEstructura equals the code by scanning all of Lista2A.
        /// The loop does not stop at a match, so with duplicate codes the last matching entry wins.
        /// With no match, every slot stays null, and slot 3 is never filled.
        /// </summary>
        private string[] AccesoEstructura(string codigoEstructura)
        {
            // Fifteen slots, read by position in ConstruirExcel, so the order set below is what
            // the caller relies on.
            string[] estructura = new string[15];
            // A linear scan over every structure, run once for each repeater and fixed station.
            foreach (var item in Clases.Persistencia.Lista2A)
            {
                if (codigoEstructura == item.RegistroEstructura)
                {
                    estructura[0] = item.NombreNodo;
                    // The structure type is formatted with the invariant culture, so its text does
                    // not vary with the machine's regional settings.
                    estructura[1] = item.TipoEstructura.ToString(CultureInfo.InvariantCulture);
                    estructura[2] = item.AlturaEstructura;
                    // Slot 4 holds the province, 5 the canton and 6 the locality; 7 to 9 hold
                    // latitude degrees, minutes and seconds, 10 its hemisphere, and 11 to 13
                    // longitude degrees, minutes and seconds.
                    estructura[4] = item.Provincia;
                    estructura[5] = item.Canton;
                    estructura[6] = item.Localidad;
                    estructura[7] = item.GradoLatitud;
                    estructura[8] = item.MinutoLatitud;
                    estructura[9] = item.SegundoLatitud;
                    estructura[10] = item.UbicacionLatitud;
                    estructura[11] = item.GradoLongitud;
                    estructura[12] = item.MinutoLongitud;
                    estructura[13] = item.SegundoLongitud;
                    // Slot 14 repeats the structure height already in slot 2, which is the one
                    // ConstruirExcel reads.
                    estructura[14] = item.AlturaEstructura.ToString(CultureInfo.InvariantCulture);
                }
            }
            return estructura;
        }
        /// <summary>
        /// Looks up equipment by NEquipo in Lista4A with the same scan rules as AccesoEstructura:
        /// the last match wins and unmatched slots stay null. Slots are 0 brand, 1 model, 2 power,
        /// 3 sensitivity and 4 type.
        /// </summary>
        private string[] AccesoEquipo(string codigoEquipo)
        {
            string[] equipo = new string[5];
            foreach (var item in Clases.Persistencia.Lista4A)
            {
                if (codigoEquipo == item.NEquipo)
                {
                    equipo[0] = item.Marca;
                    equipo[1] = item.Modelo;
                    equipo[2] = item.Potencia;
                    equipo[3] = item.Sencibilidad;
                    equipo[4] = item.Tipo;
                }
            }
            return equipo;
        }
        /// <summary>
        /// Looks up an antenna by Codigo in Lista3A. Slots 0 to 8 hold brand, model, frequency
        /// range, type, polarization, gain, height, azimuth and elevation angle, in the order
        /// ConstruirExcel maps them to columns. The last match wins, and no match leaves all slots
        /// null.
        /// </summary>
        private string[] AccesoAntena(string codigoAntena)
        {
            string[] antena = new string[9];
            foreach (var item in Clases.Persistencia.Lista3A)
            {
                if (codigoAntena == item.Codigo)
                {
                    antena[0] = item.Marca;
                    antena[1] = item.Modelo;
                    antena[2] = item.RangoFrecuencias;
                    antena[3] = item.Tipo;
                    antena[4] = item.Polarizacion;
                    antena[5] = item.Ganancia;
                    antena[6] = item.Altura;
                    antena[7] = item.Azimut;
                    antena[8] = item.Angulo;
                }
            }
            return antena;
        }
        /// <summary>
        /// Converts a gain string made of a number, a space and a unit into dBi. A unit of exactly
        /// dbd adds 2.15 dB, and any other unit is taken as already dBi. Example: 3 dbd gives 5.15
        /// and 8 dBi gives 8. The comparison is case-sensitive, so 6 dBd is read as 6.
        /// </summary>
        private double GananciaDBI(string ganancia)
        {
            // Stays 0 for an empty string and whenever parsing fails, so callers get 0 dBi instead
            // of an exception.
            double gananciaDBI = 0;
            try
            {
                // Splitting an empty string yields one empty token, which is why the emptiness
                // test must guard the gan[1] access.
                string[] gan = ganancia.Split(' ');
                if (ganancia != "")
                {
                    if (gan[1] == "dbd")
                    {
                        // The dot is swapped for a comma before a conversion that uses the current
                        // culture; where the decimal separator is a comma, 2.5 reads as 2.5.
                        gananciaDBI = Convert.ToDouble(gan[0].Replace(".", ",")) + 2.15;
                    }
                    else
                    {
                        gananciaDBI = Convert.ToDouble(gan[0].Replace(".", ","));
                    }
                }
            }
            catch (Exception)
            {
                // A gain with no unit token, a null gain or a non-numeric value lands here; the
                // user sees a message and the method still returns 0.
                MessageBox.Show("Asegúrese de que la antena tenga ganancia.");
            }

            return gananciaDBI;
        }
        /// <summary>
        /// Computes exposure figures for one antenna and equipment pair and returns them as 15
        /// formatted strings. Every antenna in Lista3A is paired with every equipment in Lista4A,
        /// and the slots are written for each pair whose codes both match. The last matching pair
        /// therefore wins, and no match leaves all slots null.
        /// </summary>
        private string[] RNI(string codigoAntena, string codigoEquipo)
        {
            string[] rni = new string[15];
            // The nested loops visit every antenna and equipment pair on each call, even after a
            // match has been found.
            foreach (var item in Clases.Persistencia.Lista3A)
            {
                foreach (var equ in Clases.Persistencia.Lista4A)
                {
                    if (codigoAntena == item.Codigo && codigoEquipo == equ.NEquipo)
                    {
                        string rangofrecuencias = item.RangoFrecuencias;
                        // Height is parsed as is in the current culture, without the dot-to-comma
                        // swap used for gain and power; a non-numeric height throws out of RNI and
                        // out of ConstruirExcel.
                        double altura = double.Parse(item.Altura);
                        // A missing or malformed gain becomes 0 dBi after a message box, and the
                        // PIRE then equals the raw power.
                        double gananciaDBI = GananciaDBI(item.Ganancia);
                        // Power gets the same dot-to-comma swap as gain, so 5.5 becomes 5,5 before
                        // it is parsed in the current culture.
                        double potencia = double.Parse(equ.Potencia.Replace(".", ","));

                        // The range text must equal one of these five strings exactly, including
                        // the dot in 2483.5; any other text, such as one with extra spaces, takes
                        // the else branch.
                        if (rangofrecuencias == "2400-2483.5" || rangofrecuencias == "5150-5250" || rangofrecuencias == "5200-5350" || rangofrecuencias == "5470-5725" || rangofrecuencias == "5725-5850")
                        {
                            // Slot 0 feeds SLIM OCUPACIONAL and slot 1 SLIM POBLACIONAL: 50 and 10
                            // for the listed bands, 10 and 2 for everything else.
                            rni[0] = "50";
                            rni[1] = "10";
                        }
                        else
                        {
                            rni[0] = "10";
                            rni[1] = "2";
                        }
                        // Each distance is sqrt(d² + (h - 1.5)²) for a horizontal offset d of 2,
                        // 5, 10, 20 or 50 m, with the antenna height reduced by 1.5 m as the
                        // vertical leg. Example: h = 11.5 gives a vertical leg of 10, so dist2 =
                        // sqrt(4 + 100) ≈ 10.198 and dist50 = sqrt(2600) ≈ 50.99.
                        double dist2 = Math.Sqrt((4) + Math.Pow((altura - 1.5), 2));
                        double dist5 = Math.Sqrt((25) + Math.Pow((altura - 1.5), 2));
                        double dist10 = Math.Sqrt((100) + Math.Pow((altura - 1.5), 2));
                        double dist20 = Math.Sqrt((400) + Math.Pow((altura - 1.5), 2));
                        double dist50 = Math.Sqrt((2500) + Math.Pow((altura - 1.5), 2));
                        // The #.## format rounds to two decimals, drops trailing zeros and the
                        // leading zero, and uses the current culture's separator: 10.198 becomes
                        // 10.2, 0.5 becomes .5 and 0 becomes an empty string.
                        rni[2] = dist2.ToString("#.##");
                        rni[3] = dist5.ToString("#.##");
                        rni[4] = dist10.ToString("#.##");
                        rni[5] = dist20.ToString("#.##");
                        rni[6] = dist50.ToString("#.##");
                        // PIRE is the power times the linear gain 10^(G/10). Example: 10 W at 3
                        // dBi gives 10 × 1.995 ≈ 19.95 W.
                        double pire = potencia * Math.Pow(10, (gananciaDBI / 10));
                        // Slots 7 and 8 echo the inputs with up to four decimals, so a gain of 0
                        // dBi shows as an empty string.
                        rni[7] = potencia.ToString("#.####");
                        rni[8] = gananciaDBI.ToString("#.####");
                        rni[9] = pire.ToString("#.##");
                        // Each sT value is π times the squared distance, and each density below is
                        // the PIRE divided by it. Example: dist2 ≈ 10.198 gives sT2m ≈ 326.7, and
                        // 19.95 W over that is about 0.0611, stored as .0611.
                        double sT2m = Math.PI * Math.Pow(dist2, 2);
                        double sT5m = Math.PI * Math.Pow(dist5, 2);
                        double sT10m = Math.PI * Math.Pow(dist10, 2);
                        double sT20m = Math.PI * Math.Pow(dist20, 2);
                        double sT50m = Math.PI * Math.Pow(dist50, 2);
                        // Densities fall with the squared distance: at h = 11.5, dist50² is 2600
                        // against 104 for dist2, so p50 is 25 times smaller than p2.
                        double p2 = pire / sT2m;
                        double p5 = pire / sT5m;
                        double p10 = pire / sT10m;
                        double p20 = pire / sT20m;
                        double p50 = pire / sT50m;
                        // Densities go to slots 10 to 14 in distance order, which ConstruirExcel
                        // places in the columns 2 (m) through 50 (m).
                        rni[10] = p2.ToString("#.####");
                        rni[11] = p5.ToString("#.####");
                        rni[12] = p10.ToString("#.####");
                        rni[13] = p20.ToString("#.####");
                        rni[14] = p50.ToString("#.####");
                    }
                }
            }
            // Returned even when nothing matched, in which case every slot is null.
            return rni;
        }
    }
}
