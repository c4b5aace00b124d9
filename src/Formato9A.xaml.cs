/*
 * Code-behind for a WPF form that describes a radio link between two stations, each station having
 * a structure, an antenna and a piece of equipment chosen from the shared lists in Persistencia
 * (Lista2A, Lista3A, Lista4A). On load, CargarCombo copies those lists into two parallel sets of
 * string lists, one set for each end of the link. The selection handlers then fill the ID labels
 * and check the choices against each other. Each end's antenna must match the other's polarization
 * and the system frequency range, and must differ from it. The power handlers check each typed
 * transmit power against the equipment's maximum and against a limit worked out from frequency and
 * antenna gain. The distance button uses the Funciones helper to compute distance, azimuth and
 * elevation, and writes the angles back onto the antenna records in Persistencia.Lista3A.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    public partial class Formato9A : UserControl
    {
        /// <summary>
        /// Link distance from the last successful BtnCalcularDistanciaClick, also copied to
        /// txtDistanciaEnlace and tested against 100.
        /// </summary>
        private double _resuldis;
        /// <summary>
        /// Helper that does the geometry for the distance button: distance, azimuth and elevation
        /// between two structure records.
        /// </summary>
        private Funciones ayuda = new Funciones();
        /// <summary>
        /// Azimuth and elevation computed from the first structure toward the second; the distance
        /// button stores them on the second antenna's record.
        /// </summary>
        private double _azimuth;
        private double _elevacion;
        /// <summary>
        /// Reverse-direction azimuth and elevation, from the second structure toward the first; the
        /// distance button stores them on the first antenna's record.
        /// </summary>
        private double _azimuth1;
        private double _elevacion1;
        /// <summary>
        /// Item sources for the six combo boxes, three per end of the link. Each combo gets its own
        /// list instance even though both ends are filled from the same Persistencia lists.
        /// </summary>
        private List<string> estructuras1 = new List<string>();
        private readonly List<string> antenas1 = new List<string>();
        private readonly List<string> equipos1 = new List<string>();
        private List<string> estructuras2 = new List<string>();
        private readonly List<string> antenas2 = new List<string>();
        private readonly List<string> equipos2 = new List<string>();
        /// <summary>
        /// Computes the power limit from the frequency text and the gain in dBi, used by both
        /// AnalizarPotencia handlers.
        /// </summary>
        private ValidarPotencia Potencia = new ValidarPotencia();
        public Formato9A()
        { 
            InitializeComponent();
        }
        #region Eventos Personalizados
        /// <summary>
        /// Lets only digits (ASCII 48 to 57), comma (44) and period (46) reach the text box;
        /// setting Handled to true discards the character. Convert.ToChar needs e.Text to be
        /// exactly one character.
        /// </summary>
        private void EvaluarTeclasPresionadas(object sender, TextCompositionEventArgs e)
        {
            int keyValue = Convert.ToInt32(Convert.ToChar(e.Text));
            if (keyValue > 47 && keyValue <= 57)
                e.Handled = false;
            else if (keyValue == 44)
                e.Handled = false;
            else if (keyValue == 46)
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void EvaluarAMIE(object sender, TextCompositionEventArgs e)
        {
            int keyValue = Convert.ToInt32(Convert.ToChar(e.Text));
            if (keyValue==65|| keyValue == 69 || keyValue == 73 || keyValue == 77)
                e.Handled = false;
            else
                e.Handled = true;

            // Caps both AC boxes at one character; this runs again on every keystroke routed here.
            txtAC1.MaxLength = 1;
            txtAC2.MaxLength = 1;

        }

        /// <summary>
        /// Rebuilds the first end's structure list from Persistencia.Lista2A. Clearing first stops
        /// repeated loads from stacking duplicates.
        /// </summary>
        public void SeleccionarEstructuras1()
        {
            estructuras1.Clear();
            foreach (var dato in Persistencia.Lista2A)
            {
                estructuras1.Add(dato.RegistroEstructura);
            }
        }
        /// <summary>
        /// Rebuilds the first end's antenna code list from Lista3A. The list field is readonly, so
        /// it is cleared and refilled rather than replaced.
        /// </summary>
        public void SeleccionarAntenas1()
        {
            antenas1.Clear();
            foreach (var antena in Persistencia.Lista3A)
            {
                antenas1.Add(antena.Codigo);
            }
        }
        /// <summary>
        /// Rebuilds the first end's equipment name list from Lista4A.
        /// </summary>
        public void SeleccionarEquipos1()
        {
            equipos1.Clear();
            foreach (var dato in Persistencia.Lista4A)
            {
                equipos1.Add(dato.NEquipo);
            }
        }
        /// <summary>
        /// Same as SeleccionarEstructuras1, but for the second end's combo.
        /// </summary>
        public void SeleccionarEstructuras2()
        {
            estructuras2.Clear();
            foreach (var dato in Persistencia.Lista2A)
            {
                estructuras2.Add(dato.RegistroEstructura);
            }
        }
        /// <summary>
        /// Same as SeleccionarAntenas1, but for the second end.
        /// </summary>
        public void SeleccionarAntenas2()
        {
            antenas2.Clear();
            foreach (var antena in Persistencia.Lista3A)
            {
                antenas2.Add(antena.Codigo);
            }
        }
        /// <summary>
        /// Same as SeleccionarEquipos1, but for the second end.
        /// </summary>
        public void SeleccionarEquipos2()
        {
            equipos2.Clear();
            foreach (var dato in Persistencia.Lista4A)
            {
                equipos2.Add(dato.NEquipo);
            }
        }
        /// <summary>
        /// Load-time setup: fills all six lists before binding them as ItemsSource, then hides the
        /// ID labels.
        /// </summary>
        private void CargarCombo(object sender, RoutedEventArgs e)
        {
            SeleccionarEstructuras1();
            SeleccionarAntenas1();
            SeleccionarEquipos1();
            SeleccionarEstructuras2();
            SeleccionarAntenas2();
            SeleccionarEquipos2();
            // The lists are bound after they are filled. A List<T> raises no change notifications,
            // so a later refill is not seen by a combo that is already bound.
            cmbEstructuraUtilizada.ItemsSource = estructuras1;
            cmbAntenaUtilizada.ItemsSource = antenas1;
            cmbEquipoUtilizado.ItemsSource = equipos1;
            cmbEstructuraUtilizada1.ItemsSource = estructuras2;
            cmbAntenaUtilizada1.ItemsSource = antenas2;
            cmbEquipoUtilizado1.ItemsSource = equipos2;

            // The labels are only hidden, not collapsed. The selection handlers still write into
            // them.
            lblAdId.Visibility = Visibility.Hidden;
            lblAdId1.Visibility = Visibility.Hidden;
            lblSidId.Visibility = Visibility.Hidden;
            lblSidId1.Visibility = Visibility.Hidden;
            lblTcsId.Visibility = Visibility.Hidden;
            lblTcsId1.Visibility = Visibility.Hidden;
            lblEanId.Visibility = Visibility.Hidden;
            lblEanId1.Visibility = Visibility.Hidden;
            lblEqpId.Visibility = Visibility.Hidden;
            lblEqpId1.Visibility = Visibility.Hidden;
            lblLeqNum.Visibility = Visibility.Hidden;


        }
        /// <summary>
        /// Copies the structure, SID and TCS IDs of the record whose RegistroEstructura equals id
        /// into the first end's labels. The whole list is scanned, so the last matching record
        /// wins. When nothing matches, the labels keep their previous content.
        /// </summary>
        public void ActualizarEstructuras(string id)
        {
            foreach (var estructura in Persistencia.Lista2A)
            {
                if (estructura.RegistroEstructura == id)
                {
                    lblAdId.Content = estructura.IdEstructura;
                    lblSidId.Content = estructura.SidId;
                    lblTcsId.Content = estructura.TcsId;


                }
            }
        }
        /// <summary>
        /// Mirror of ActualizarEstructuras, writing into the second end's labels.
        /// </summary>
        public void ActualizarEstructuras1(string id)
        {
            foreach (var estructura in Persistencia.Lista2A)
            {
                if (estructura.RegistroEstructura == id)
                {
                    lblAdId1.Content = estructura.IdEstructura;
                    lblSidId1.Content = estructura.SidId;
                    lblTcsId1.Content = estructura.TcsId;


                }
            }
        }
        /// <summary>
        /// For each newly selected structure on the first end, shows its IDs. If the choice equals
        /// the second end's text, the handler clears the second end and the distance, because both
        /// ends may not use one structure.
        /// </summary>
        private void CmbEstructuraUtilizadaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {
                ActualizarEstructuras(item);

                if (item == cmbEstructuraUtilizada1.Text)
                {
                    cmbEstructuraUtilizada1.Text = "";
                    txtDistanciaEnlace.Text = "";
                    MessageBox.Show("Por favor seleccione estructuras diferentes");
                }
            }
        }
        /// <summary>
        /// Mirror of the handler above for the second end. On a clash it clears the first end's
        /// structure instead.
        /// </summary>
        private void CmbEstructuraUtilizada1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {

                ActualizarEstructuras1(item);

                if (item == cmbEstructuraUtilizada.Text)
                {
                    cmbEstructuraUtilizada.Text = "";
                    txtDistanciaEnlace.Text = "";
                    MessageBox.Show("Por favor seleccione estructuras diferentes");
                }
            }
        }
        /// <summary>
        /// Shows the IdMarca of the antenna whose Codigo equals id. The last match wins; when there
        /// is no match, the label is left unchanged.
        /// </summary>
        public void ActualizarAntenas(string id)
        {
            foreach (var antena in Persistencia.Lista3A)
            {
                if (id == antena.Codigo)
                {
                    lblEanId.Content = antena.IdMarca;
                }
            }
        }
        public void ActualizarAntenas1(string id)
        {
            foreach (var antena in Persistencia.Lista3A)
            {
                if (id == antena.Codigo)
                {
                    lblEanId1.Content = antena.IdMarca;
                }
            }
        }
        /// <summary>
        /// Validates the first end's antenna. The typed power is cleared first because the power
        /// limit depends on the antenna. The checks run in this order: polarization against the
        /// other antenna, frequency range, then uniqueness. Each failing check shows a message and
        /// clears the combo, so several messages can appear for one pick.
        /// </summary>
        private void CmbAntenaUtilizadaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtPmaxima1.Text = "";
            try
            {
                // If SelectedItem is null, ToString throws and control goes to the catch. The
                // catch only asks the user to choose the antenna again.
                this.ActualizarAntenas(cmbAntenaUtilizada.SelectedItem.ToString());
                // The antenna checks need the system frequency, so with no frequency chosen the
                // selection is undone and the user is prompted.
                if (cmbFrecuencias.Text != "")
                {

                    foreach (string item in e.AddedItems)
                    {
                        // Polarization is compared only when the other end already has an antenna.
                        if (cmbAntenaUtilizada1.Text != "")
                        {
                            if (ValidarPolarizacion(cmbAntenaUtilizada1.Text, item))
                            {
                                MessageBox.Show("Asegúrese de ingresar las polarizaciones de las Antenas, y que estás sean las mismas para las antenas escogidas", "ERROR POLARIZACIÓN", MessageBoxButton.OK, MessageBoxImage.Hand);
                                cmbAntenaUtilizada.Text = "";
                            }
                        }
                        if (Validarfreq(item))
                        {
                            MessageBox.Show("Asegúrese que el rango de frecuencias de la antena (FO-DRE-02) seleccionada coincida " +
                                            "con el rango del sistema (FO-DRE-10)", "ERROR FRECUENCIAS", MessageBoxButton.OK, MessageBoxImage.Hand);
                            cmbAntenaUtilizada.Text = "";
                        }


                        if (cmbAntenaUtilizada1.Text == item)
                        {
                            MessageBox.Show("Asegúrese de ingresar antenas diferentes");
                            cmbAntenaUtilizada.Text = "";
                        }
                    }
                }
                else
                {
                    cmbAntenaUtilizada.Text = "";
                    MessageBox.Show("Por favor ingrese la frecuencia de operación del Sistema");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese nuevamente la antena asociada");
            }
        }
        /// <summary>
        /// Mirror of CmbAntenaUtilizadaSelectionChanged for the second end. Here the uniqueness
        /// check runs before the frequency check.
        /// </summary>
        private void CmbAntenaUtilizada1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtPmaxima2.Text = "";
            try
            {
                this.ActualizarAntenas1(cmbAntenaUtilizada1.SelectedItem.ToString());

                if (cmbFrecuencias.Text != "")
                {
                    foreach (string item in e.AddedItems)
                    {
                        if (cmbAntenaUtilizada.Text != "")
                        {
                            if (ValidarPolarizacion(cmbAntenaUtilizada.Text, item))
                            {
                                MessageBox.Show("Asegúrese de ingresar las polarizaciones de las Antenas, y que estás sean las mismas para las antenas escogidas", "ERROR POLARIZACIÓN", MessageBoxButton.OK, MessageBoxImage.Hand);
                                cmbAntenaUtilizada1.Text = "";
                            }
                        }
                        if (cmbAntenaUtilizada.Text == item)
                        {
                            MessageBox.Show("Asegúrese de ingresar antenas diferentes", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                            cmbAntenaUtilizada1.Text = "";
                        }
                        if (Validarfreq(item))
                        {
                            MessageBox.Show("Asegúrese que el rango de frecuencias en el formulario FO-DRE-02, " +
                                            "de la antena selecciona coincida con el rango del sistema en el Formulario" +
                                            " FO-DRE-10");
                            cmbAntenaUtilizada1.Text = "";
                        }
                    }
                }
                else
                {
                    cmbAntenaUtilizada1.Text = "";
                    MessageBox.Show("Por favor ingrese la frecuencia de operación del Sistema");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese nuevamente la antena asociada");
            }
        }

        /// <summary>
        /// Returns true when the two antennas' polarizations differ, so true means error. Codes
        /// missing from Lista3A leave the polarization as "". Two unknown codes therefore compare
        /// equal and pass, while one unknown code against a known one fails.
        /// </summary>
        public bool ValidarPolarizacion(string antena1, string antena2)
        {
            string antena1Polarizacion = "";
            string antena2Polarizacion = "";
            bool error = false;
            // Both antennas are looked up in one pass over Lista3A; each later match overwrites an
            // earlier one.
            foreach (var polaridad in (Persistencia.Lista3A))
            {
                if (antena1 == polaridad.Codigo)
                    antena1Polarizacion = polaridad.Polarizacion;
                if (antena2 == polaridad.Codigo)
                    antena2Polarizacion = polaridad.Polarizacion;
            }
            if (antena1Polarizacion != antena2Polarizacion)
            {
                error = true;
            }
            return error;
        }
        /// <summary>
        /// Returns true (error) when the antenna is found and its RangoFrecuencias text differs
        /// from the selected system frequency. The comparison is an exact string match, so a code
        /// that is not found returns false.
        /// </summary>
        public bool Validarfreq(string antena)
        {
            bool error = false;
            foreach (var frecuencia in (Persistencia.Lista3A))
            {
                if (antena == frecuencia.Codigo && cmbFrecuencias.Text != frecuencia.RangoFrecuencias)
                {
                    error = true;
                }
            }
            return error;
        }
        /// <summary>
        /// Converts a gain string of the form "value unit" to dBi. A "dbd" unit adds 2.15, so "6
        /// dbd" gives 8.15 and "6 dbi" gives 6. The unit match is case-sensitive, so "dBd" is
        /// treated as dBi.
        /// </summary>
        private double GananciaDBI(string ganancia)
        {
            double ganancia_dbi = 0;
            try
            {
                
                // An empty string splits to one element and is skipped by the check below, so the
                // method returns 0. A non-empty value with no space makes division[1] throw, which
                // shows the message and also returns 0.
                string[] division = ganancia.Split(' ');
                if (ganancia!= "")
                {
                    if (division[1] == "dbd")
                        ganancia_dbi = Convert.ToDouble(division[0].Replace(".", ",")) + 2.15;
                    else
                        ganancia_dbi = Convert.ToDouble(division[0].Replace(".", ","));
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de que la antena tenga ganancia.");
            }
            return ganancia_dbi;
        }
        /// <summary>
        /// Returns true, and warns, when the text contains any character other than digits, periods
        /// or commas. An empty string passes.
        /// </summary>
        private bool ValidarSiesNum(String texto)
        {
            bool error = false;
            if (Regex.IsMatch(texto, "[^0-9.,]+"))
            {
                MessageBox.Show("Ingrese un número válido", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                error = true;
            }
            return error;
        }

        /// <summary>
        /// Runs when the first end's power box is used. The first try parses the power into
        /// potenciaIngresada and rewrites the box in the current culture's decimal format. The
        /// second try runs the checks in order: number format, antenna, frequency and equipment
        /// present, the equipment's maximum power, then the frequency-and-gain limit. A failing
        /// check clears the box but does not stop the later checks.
        /// </summary>
        private void AnalizarPotencia(object sender, RoutedEventArgs e)
        {

            decimal potenciaIngresada = 0;
            // tratamiento de la potencia de entrada
            try
            {
                if (txtPmaxima1.Text != string.Empty)
                {
                    // The period is replaced with a comma before decimal.Parse with the current
                    // culture, so "2.5" and "2,5" both read as 2.5 under a comma-decimal culture.
                    // If parsing fails, potenciaIngresada stays 0.
                    potenciaIngresada = decimal.Parse(txtPmaxima1.Text.Replace(".", ","));
                    txtPmaxima1.Text = potenciaIngresada.ToString();
                }


            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese una potencia válida");
            }

            try
            {
                // determino si la potencia ingresada es mayor que la maxima
                if (txtPmaxima1.Text != string.Empty)
                {


                    if (ValidarSiesNum(txtPmaxima1.Text))
                    {
                        MessageBox.Show("Ingrese un número válido de Potencia", "Error Potencia", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        txtPmaxima1.Text = "";
                    }

                    if (cmbAntenaUtilizada.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la antena asociada");
                        txtPmaxima1.Text = "";
                    }

                    if (cmbFrecuencias.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la frecuencia");
                        txtPmaxima1.Text = "";
                    }

                    if (cmbEquipoUtilizado.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese el equipo asociado ");
                        txtPmaxima1.Text = "";
                    }

                    // The limit checks run only when antenna, frequency and equipment are all
                    // chosen.
                    if (cmbAntenaUtilizada.Text != string.Empty && cmbFrecuencias.Text != string.Empty && cmbEquipoUtilizado.Text != string.Empty)
                    {

                        foreach (var equipo in (Persistencia.Lista4A))
                        {
                            if (cmbEquipoUtilizado.Text == equipo.NEquipo)
                            {
                                // The equipment's rated power is stored as text and parsed the
                                // same way as the input. The input is compared as decimal, so a
                                // rating of "10" rejects 10.5.
                                decimal potenciaEquipo = decimal.Parse(equipo.Potencia.Replace(".", ","));
                                if (potenciaIngresada > potenciaEquipo)
                                {
                                    MessageBox.Show("Ingrese una potencia inferior a la Máxima Potencia del Equipo");
                                    txtPmaxima1.Text = "";
                                }
                                else
                                {
                                    foreach (var antena in (Persistencia.Lista3A))
                                    {
                                        if (cmbAntenaUtilizada.Text == antena.Codigo && antena.Ganancia != string.Empty)
                                        {
                                            // Antennas with an empty Ganancia are skipped. For the
                                            // others, the gain is converted to dBi and passed with
                                            // the frequency text to Calcular, and the result is
                                            // divided by 1000.
                                            decimal gananciaDbi = (decimal)GananciaDBI(antena.Ganancia);
                                            double resultado = Potencia.Calcular(cmbFrecuencias.Text, gananciaDbi) / 1000;
                                            // The box text is parsed again as float here, so this
                                            // check uses the text left after any earlier clearing,
                                            // not potenciaIngresada.
                                            if (float.Parse( txtPmaxima1.Text.Replace(".", ",")) > resultado)
                                            {
                                                // The limit is shown in watts with the format
                                                // "#.######": up to six decimals and no leading
                                                // zero. For example, 0.25 is shown as ".25".
                                                MessageBox.Show("Por favor ingrese una potencia inferior a " + resultado.ToString("#.######") + " W");
                                                txtPmaxima1.Text = "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                        
                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the checks is written to the console, reported, and clears the
                // power box.
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Ingrese una potencia válida.");
                txtPmaxima1.Text = "";
            }
        }

        /// <summary>
        /// Same checks as AnalizarPotencia, applied to the second end's power box, antenna and
        /// equipment.
        /// </summary>
        private void AnalizarPotencia_2(object sender, RoutedEventArgs e)
        {
            decimal potenciaIngresada = 0;
            // tratamiento de la potencia de entrada
            try
            {
                if (txtPmaxima2.Text != string.Empty)
                {
                    potenciaIngresada = decimal.Parse(txtPmaxima2.Text.Replace(".", ","));
                    txtPmaxima2.Text = potenciaIngresada.ToString();
                }


            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese una potencia válida");
            }

            try
            {
                // determino si la potencia ingresada es mayor que la maxima
                if (txtPmaxima2.Text != string.Empty)
                {


                    if (ValidarSiesNum(txtPmaxima2.Text))
                    {
                        MessageBox.Show("Ingrese un número válido de Potencia", "Error Potencia", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        txtPmaxima2.Text = "";
                    }

                    if (cmbAntenaUtilizada1.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la antena asociada");
                        txtPmaxima2.Text = "";
                    }

                    if (cmbFrecuencias.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la frecuencia");
                        txtPmaxima2.Text = "";
                    }

                    if (cmbEquipoUtilizado1.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese el equipo asociado");
                        txtPmaxima2.Text = "";
                    }

                    if (cmbAntenaUtilizada1.Text != string.Empty && cmbFrecuencias.Text != string.Empty && cmbEquipoUtilizado1.Text != string.Empty)
                    {
                        foreach (var equipo in (Persistencia.Lista4A))
                        {
                            if (cmbEquipoUtilizado1.Text == equipo.NEquipo)
                            {
                                decimal potenciaEquipo = decimal.Parse(equipo.Potencia.Replace(".", ","));
                                if (potenciaIngresada > potenciaEquipo)
                                {
                                    MessageBox.Show("Ingrese una potencia inferior a la Máxima Potencia del Equipo");
                                    this.txtPmaxima2.Text = "";
                                }
                                else
                                {
                                    foreach (var antena in (Persistencia.Lista3A))
                                    {
                                        if (cmbAntenaUtilizada1.Text == antena.Codigo && antena.Ganancia != string.Empty)
                                        {
                                            decimal gananciaDbi = (decimal)GananciaDBI(antena.Ganancia);
                                            double resultado = Potencia.Calcular(cmbFrecuencias.Text, gananciaDbi) / 1000;
                                            if (float.Parse(this.txtPmaxima2.Text.Replace(".", ",")) > resultado)
                                            {
                                                MessageBox.Show("Por favor ingrese una potencia inferior a " + resultado.ToString("#.######") + " W");
                                                this.txtPmaxima2.Text = "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                      
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Ingrese una potencia válida");
                this.txtPmaxima2.Text = "";
            }
        }

        /// <summary>
        /// Works out distance, azimuth and elevation for the link. The antennas must differ, the
        /// structures must differ, and both structures and both antennas must be chosen. With both
        /// antennas empty, "" equals "", so the antenna error is shown first.
        /// </summary>
        private void BtnCalcularDistanciaClick(object sender, RoutedEventArgs e)
        {
            this.txtDistanciaEnlace.Text = "";

            try
            {
                if (cmbAntenaUtilizada.Text != cmbAntenaUtilizada1.Text)
                {
                    if (cmbEstructuraUtilizada.Text != cmbEstructuraUtilizada1.Text)
                    {

                        if (cmbEstructuraUtilizada.Text != string.Empty && cmbEstructuraUtilizada1.Text != string.Empty)
                        {
                            if (cmbAntenaUtilizada.Text != string.Empty && cmbAntenaUtilizada1.Text != string.Empty)
                            {
                                // Nested scans find the records for both structures; the geometry
                                // runs for every pair of matching records.
                                foreach (var estr in Persistencia.Lista2A)
                                {
                                    if (estr.RegistroEstructura == cmbEstructuraUtilizada.Text)
                                    {
                                        foreach (var estr1 in Persistencia.Lista2A)
                                        {
                                            if (estr1.RegistroEstructura == cmbEstructuraUtilizada1.Text)
                                            {
                                                _resuldis = ayuda.CalcularDistancias(estr, estr1);
                                                _azimuth = ayuda.Azimut(estr, estr1);
                                                _elevacion = ayuda.Elevacion(_resuldis, estr, estr1, this.cmbAntenaUtilizada.Text, this.cmbAntenaUtilizada1.Text);
                                                // The distance is written with the invariant
                                                // culture, so it always uses a period. The box is
                                                // then locked against editing.
                                                this.txtDistanciaEnlace.Text = this._resuldis.ToString(CultureInfo.InvariantCulture);

                                                if (this.txtDistanciaEnlace.Text != "")
                                                {
                                                    this.txtDistanciaEnlace.IsEnabled = false;
                                                }
                                                // Warning only: above 100 (km, per the message) the
                                                // results are still kept.
                                                if (_resuldis > 100)
                                                {
                                                    MessageBox.Show("La distancia entre las estaciones es superior a 100KM.  Verifique", "ADVERTENCIA: DISTANCIA SUPERIOR A 100KM");
                                                }

                                                _azimuth1 = ayuda.Azimut(estr1, estr);
                                                _elevacion1 = ayuda.Elevacion(_resuldis, estr1, estr, this.cmbAntenaUtilizada1.Text, this.cmbAntenaUtilizada.Text);
                                            }
                                        }
                                        // Mutates the shared antenna records in Lista3A. The
                                        // second antenna receives the first-to-second angles and
                                        // the first antenna the reverse angles, stored as
                                        // current-culture strings.
                                        foreach (var ant in Persistencia.Lista3A)
                                        {

                                            if (cmbAntenaUtilizada1.Text == ant.Codigo)
                                            {
                                                ant.Azimut = this._azimuth.ToString();
                                                ant.Angulo = this._elevacion.ToString();
                                            }
                                            if (cmbAntenaUtilizada.Text == ant.Codigo)
                                            {
                                                ant.Azimut = this._azimuth1.ToString();
                                                ant.Angulo = this._elevacion1.ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // The success message depends only on a distance having been written.
                            // If neither structure was found, no message is shown.
                            if (this.txtDistanciaEnlace.Text != "")
                            {
                                MessageBox.Show("Se ha calculado la distancia, el azimut y el ángulo de elevación", "Cálculo exitoso", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Debe seleccionar estructuras (diferentes) para este enlace, con el fin de realizar los cálculos de distancia, azimut" + " y ángulo de elevación", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        this.cmbEstructuraUtilizada.Text = "";
                        this.cmbEstructuraUtilizada1.Text = "";
                    }
                }
                else
                {
                    MessageBox.Show("Debe seleccionar antenas (diferentes) para este enlace, con el fin de realizar los cálculos de distancia, azimut" + " y ángulo de elevación", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    this.cmbAntenaUtilizada.Text = "";
                    this.cmbAntenaUtilizada1.Text = "";
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Debe seleccionar las estructuras para este enlace, con el fin de realizar los cálculos de distancia, azimut" + " y ángulo de elevación", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Rejects all typed input. The distance box is filled only by the calculate button.
        /// </summary>
        private void EvaluarDistancia(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Any text change in these boxes restores a white background.
        /// </summary>
        private void txtDistanciaEnlace_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtDistanciaEnlace.Background = Brushes.White;
        }
        private void txtPmaxima1_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtPmaxima1.Background = Brushes.White;

        }
        private void txtPmaxima2_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtPmaxima2.Background = Brushes.White;
        }
        /// <summary>
        /// Clears the first end's power whenever the attached selector changes, so the power is
        /// checked again against the new choice.
        /// </summary>
        private void BlanquearPotencia1(object sender, SelectionChangedEventArgs e)
        {
            txtPmaxima1.Text = "";
        }
        /// <summary>
        /// Clears the second end's power when its attached selector changes.
        /// </summary>
        private void BlanquearPotencia2(object sender, SelectionChangedEventArgs e)
        {
            txtPmaxima2.Text = "";
        }

        private void ActivarAntenas(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
    }
}
