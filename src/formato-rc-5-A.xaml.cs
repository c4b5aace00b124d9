/*
 * Backs a WPF form for a radio service with repeater, fixed, mobile and portable stations. It
 * filters keystrokes, checks output power and Tx/Rx frequencies against the chosen band and
 * against the service type read from Persistencia.Lista1A[0], and builds panels of station rows.
 * State shared across handlers is the _eqp/_leqNum counter pair, seeded by Cargar from two labels,
 * which every row-creation method reads and advances. Cargar therefore has to run before any Crear
 * button. Otherwise new rows start numbering from zero.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App_Escritorio
{
    /// <summary>
    ///     Lógica de interacción para formato-rc-5-A.xaml
    /// </summary>
    public partial class Formato5A : UserControl
    {
        /// <summary>
        /// Holds NEquipo for each Lista4A entry whose Tipo is exactly "Móvil", accent included. It
        /// is filled by appending without clearing, so each call to SeleccionarEquiposMov adds the
        /// matches again.
        /// </summary>
        private readonly List<string> _equiposMov = new List<string>();
        /// <summary>
        /// Same as _equiposMov but for entries whose Tipo is exactly "Portátil". It is also
        /// appended to without clearing.
        /// </summary>
        private readonly List<string> _equiposPor = new List<string>();
        /// <summary>
        /// Running id handed to each new station row of any kind, then incremented. Example: seeded
        /// to 10, creating 2 repeaters gives them 10 and 11, and 3 fixed stations created next get
        /// 12, 13 and 14. Deleting rows never rewinds it.
        /// </summary>
        private long _eqp;
        /// <summary>
        /// Second running number, advanced only when repeater rows are created. It therefore drifts
        /// apart from _eqp once other station types are added.
        /// </summary>
        private long _leqNum;

        public Formato5A()
        {
            InitializeComponent();
        }

        private void EvaluarNumeros(object sender, TextCompositionEventArgs e)
        {
            // Runs before the character filter on every keystroke. When neither band combo has a
            // value and the service is not MA-RU, it warns and empties the power box, whichever
            // box raised the event.
            if (cmbUhfVhf.Text == "" && cmbBandaFrecuencias.Text == "" &&
                App_Escritorio.Clases.Persistencia.Lista1A[0].TipoServicio != "MA-RU")
            {
                MessageBox.Show("Ingrese la Separación tx/rx");
                txtPotenciaSalida.Text = "";
            }

            // Convert.ToChar(string) needs e.Text to be exactly one character. The code is
            // compared as ASCII: 48–57 are digits, 44 is the comma and 46 the period. Setting
            // Handled to true stops the character from reaching the box.
            var numAscii = Convert.ToInt32(Convert.ToChar(e.Text));
            if (numAscii >= 48 && numAscii <= 57)
                e.Handled = false;
            else if (numAscii == 44)
                e.Handled = false; //,
            else if (numAscii == 46)
                e.Handled = false;
            else e.Handled = true;
            // These limits are reapplied on every keystroke rather than once. They cap power at 4
            // characters, for example "25,5", and the Tx/Rx frequencies at 11.
            txtPotenciaSalida.MaxLength = 4;
            txtBandaTx.MaxLength = 11;
            txtBandaRx.MaxLength = 11;
        }

        private void Evaluar(object sender, TextCompositionEventArgs e)
        {
            // Lets through digits and uppercase A–Z (65–90) only. Lowercase letters such as 'a'
            // (97) and all punctuation are blocked.
            var numeroAscii = Convert.ToInt32(Convert.ToChar(e.Text));
            if (numeroAscii >= 48 && numeroAscii <= 57)
                e.Handled = false; //numeros
            else if (numeroAscii >= 65 && numeroAscii <= 90)
                e.Handled = false; //letras
            else e.Handled = true;
            // Emission class is capped at 10 characters, reapplied on each keystroke.
            txtClaseEmision.MaxLength = 10;
        }

        private void EvaluarPalabras(object sender, TextCompositionEventArgs e)
        {
            // Accepts only uppercase A–Z and the hyphen (45). Digits, spaces and lowercase letters
            // are blocked.
            var numeroAscii = Convert.ToInt32(Convert.ToChar(e.Text));
            if (numeroAscii >= 65 && numeroAscii <= 90)
                e.Handled = false;
            else if (numeroAscii == 45)
                e.Handled = false;
            else e.Handled = true;
        }

        private void Cargar(object sender, System.Windows.RoutedEventArgs e)
        {
            // Seeds both counters from labels filled before load. Convert.ToInt32 throws if a
            // label's content is not numeric, and an empty label would not seed a usable value.
            _eqp = Convert.ToInt32(lblEqpId.Content);
            _leqNum = Convert.ToInt32(lblLeqNum.Content);
            SeleccionarEquiposMov();
            SeleccionarEquiposPor();
            // For MA-RU the operating mode is pinned by text. This also raises the mode combo's
            // SelectionChanged handler, which enforces the same rule.
            if (App_Escritorio.Clases.Persistencia.Lista1A[0].TipoServicio == "MA-RU") cmbModoOperacion.Text = "Símplex";
        }

        public void SeleccionarEquiposMov()
        {
            // The Tipo comparison is exact and case- and accent-sensitive, so "Movil" without the
            // accent is not collected.
            foreach (var equipos in App_Escritorio.Clases.Persistencia.Lista4A)
                if (equipos.Tipo == "Móvil")
                    _equiposMov.Add(equipos.NEquipo);
        }

        public void SeleccionarEquiposPor()
        {
            foreach (var equipos in App_Escritorio.Clases.Persistencia.Lista4A)
                if (equipos.Tipo == "Portátil")
                    _equiposPor.Add(equipos.NEquipo);
        }

        //FUNCIÓN QUE  GENERA UN NUEVO INDICATIVO
        private void NuevaLineaRepetidoras()
        {
            // Rows already on the panel are counted first so new call signs continue the series.
            // With 1 existing repeater, adding 2 produces R2 and R3.
            var existentes = stackPanelRepetidoras.Children.Count;
            if (txtNRepetidoras.Value.ToString() != string.Empty)
            {
                // Creates as many rows as the numeric box holds. A value of 0 creates nothing but
                // still reaches the "created" message.
                for (var i = 0; i < txtNRepetidoras.Value; i++)
                {
                    // Each repeater row receives both counters, and its call sign is "R" plus its
                    // position across old and new rows.
                    var linea = new Controles_Personalizados.EstacionesRepetidoras5A
                    {
                        lblEqpId = {Content = _eqp},
                        lblLeqNum = {Content = _leqNum},
                        txtIndicativoRepetidoras = {Text = "R" + (i + 1 + existentes)}
                    };
                    stackPanelRepetidoras.Children.Add(linea);
                    // Both counters advance after each row so the next row, of any station type,
                    // gets the following numbers.
                    _eqp += 1;
                    _leqNum += 1;
                }

                // Reports the requested count, not the panel's final size.
                MessageBox.Show("Se han creado " + txtNRepetidoras.Value + " estaciones repetidoras",
                    "Estaciones Repetidoras",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Por favor ingrese un número de Repetidoras", "Repetidoras",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void NuevaLineaFijas()
        {
            // Same scheme as the repeaters with an "F" prefix, except that only _eqp is passed and
            // advanced.
            var existentes = stackPanelFijas.Children.Count;
            if (txtNFijas.Value.ToString() != string.Empty)
            {
                for (var i = 0; i < txtNFijas.Value; i++)
                {
                    var linea = new Controles_Personalizados.EstacionesFijas5A
                    {
                        lblEqpId = {Content = _eqp},
                        txtIndicativoFijas = {Text = "F" + (i + 1 + existentes)}
                    };
                    stackPanelFijas.Children.Add(linea);
                    _eqp += 1;
                }

                MessageBox.Show("Se han creado " + txtNFijas.Value + " estaciones fijas", "Estaciones Fijas",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Por favor ingrese un número de estaciones fijas", "fijas",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void NuevaLineaMoviles()
        {
            // Same scheme as the fixed stations with the "M" prefix.
            var existentes = stackPanelMoviles.Children.Count;
            if (txtNMoviles.Value.ToString() != string.Empty)
            {
                for (var i = 0; i < txtNMoviles.Value; i++)
                {
                    var linea = new Controles_Personalizados.EstacionesMoviles5A
                    {
                        lblEqpId = {Content = _eqp},
                        txtIndicativoMoviles = {Text = "M" + (i + 1 + existentes)}
                    };
                    stackPanelMoviles.Children.Add(linea);
                    _eqp += 1;
                }

                MessageBox.Show("Se han creado " + txtNMoviles.Value + " estaciones móviles", "Estaciones Móviles",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Por favor ingrese un número de estaciones móviles", "Móviles",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void NuevaLineaPortatiles()
        {
            // Same scheme as the fixed stations with the "P" prefix.
            var existentes = stackPanelPortatiles.Children.Count;
            if (txtNPortatiles.Value.ToString() != string.Empty)
            {
                for (var i = 0; i < txtNPortatiles.Value; i++)
                {
                    var linea = new Controles_Personalizados.EstacionesPortatiles5A
                    {
                        lblEqpId = {Content = _eqp},
                        txtIndicativoPortatiles = {Text = "P" + (i + 1 + existentes)}
                    };
                    stackPanelPortatiles.Children.Add(linea);
                    _eqp += 1;
                }

                MessageBox.Show("Se han creado " + txtNPortatiles.Value + " estaciones portátiles", "Estaciones Portátiles",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Por favor ingrese un número de estaciones portátiles", "Portátiles",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void EvaluarPotencia(object sender, System.Windows.RoutedEventArgs e)
        {
            if (txtPotenciaSalida.Text != string.Empty)
            {
                // Each check replaces "." with "," before parsing, so "12.5" and "12,5" are read
                // alike under a comma-decimal culture. Any parse failure lands in the catch.
                try
                {
                    // VHF ceiling of 30 W applies if either the repeater band combo or the simplex
                    // UHF/VHF combo says VHF. Only one of these combos is visible at a time.
                    if (cmbBandaFrecuencias.Text == "VHF-1 MHz" ||
                        cmbBandaFrecuencias.Text == "VHF-5 MHz" ||
                        cmbUhfVhf.Text == "VHF")
                        if (double.Parse(txtPotenciaSalida.Text.Replace(".", ",")) > 30)
                        {
                            MessageBox.Show("Recuerde que la potencia no debe ser superior a 30W", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Stop);
                            txtPotenciaSalida.Clear();
                        }

                    // UHF ceiling is 35 W. A value of exactly 35 passes because the test is
                    // strictly greater than.
                    if (cmbBandaFrecuencias.Text == "UHF-5 MHz" ||
                        cmbBandaFrecuencias.Text == "UHF-6 MHz" ||
                        cmbBandaFrecuencias.Text == "UHF-10 MHz" ||
                        cmbUhfVhf.Text == "UHF")
                        if (double.Parse(txtPotenciaSalida.Text.Replace(".", ",")) > 35)
                        {
                            MessageBox.Show("Recuerde que la potencia no debe ser superior a 35W", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Stop);
                            txtPotenciaSalida.Clear();
                        }

                    //MA-RU
                    if (App_Escritorio.Clases.Persistencia.Lista1A[0].TipoServicio == "MA-RU")
                        if (double.Parse(txtPotenciaSalida.Text.Replace(".", ",")) > 50)
                        {
                            // Under MA-RU the ceiling is 50 W regardless of band, and the value is
                            // cleared when exceeded.
                            MessageBox.Show("Recuerde que la potencia no debe ser superior a 50W", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Stop);
                            txtPotenciaSalida.Clear();
                        }
                }
                catch (Exception)
                {
                    // Non-numeric input such as "abc" or "1,2,3" ends here and the box is emptied.
                    // Clearing also raises TextChanged, which resets its background.
                    MessageBox.Show("Ingrese una potencia correcta");
                    txtPotenciaSalida.Clear();
                }
            }
        }

        /// <summary>
        /// Allows at most two repeaters in total, counting rows already shown plus the requested
        /// number. For example, 1 existing plus 2 requested is 3, so the request is refused and
        /// nothing is created.
        /// </summary>
        private void BtnCrearRepetidorasClick(object sender, System.Windows.RoutedEventArgs e)
        {
            //SOLO 2 EMISORAS REPETIDORAS
            if (stackPanelRepetidoras.Children.Count + txtNRepetidoras.Value <= 2)
            {
                NuevaLineaRepetidoras();
                // The label shows the panel's actual row count after creation, not the requested
                // number.
                lblRepetidoras.Content = stackPanelRepetidoras.Children.Count;
            }
            else
                MessageBox.Show("Recuerde que máximo se puede tener dos Repetidoras", "Repetidoras",
                    MessageBoxButton.OK, MessageBoxImage.Stop);
        }

        private void BtnCrearFijasClick(object sender, System.Windows.RoutedEventArgs e)
        {
            NuevaLineaFijas();
            lblFijas.Content = stackPanelFijas.Children.Count;
        }

        private void BtnEliminarRepetidorasClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Removes every repeater row and blanks the counter label. _eqp and _leqNum are not
            // rewound, so new rows continue from the last issued numbers.
            stackPanelRepetidoras.Children.Clear();
            txtNRepetidoras.Text = string.Empty;
            lblRepetidoras.Content = "";
        }

        private void btnEliminarRepetidoras_Seleccionadas_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collects the rows to keep. Every child is cast to the repeater control type, so the
            // panel must hold only that type or the cast throws.
            var listabuena = new List<Controles_Personalizados.EstacionesRepetidoras5A>();
            for (var i = 0; i < stackPanelRepetidoras.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesRepetidoras5A) stackPanelRepetidoras.Children[i];
                // IsChecked is a nullable bool, so unchecked and indeterminate boxes both count as
                // "keep".
                if (elemento.chkSeleccionada.IsChecked != true) listabuena.Add(elemento);
            }

            // The panel is cleared and refilled from the kept list instead of removing rows while
            // indexing Children. Removing during the loop would shift indexes.
            stackPanelRepetidoras.Children.Clear();
            foreach (var item in listabuena) stackPanelRepetidoras.Children.Add(item);
            for (var i = 0; i < stackPanelRepetidoras.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesRepetidoras5A) stackPanelRepetidoras.Children[i];
                // Call signs are renumbered from 1 in panel order. With R1, R2 and R3 and R2
                // checked, the result is R1 and R2, the former R3 now being R2. The lblEqpId
                // values keep their old numbers.
                elemento.txtIndicativoRepetidoras.Text = "R" + (i + 1);
            }

            lblRepetidoras.Content = stackPanelRepetidoras.Children.Count;
        }

        private void BtnEliminarFijasClick(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanelFijas.Children.Clear();
            txtNFijas.Text = string.Empty;
            lblFijas.Content = "";
        }

        private void btnEliminarFijas_Seleccionadas_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same keep, rebuild and renumber steps as the repeaters, with the "F" prefix.
            var listabuena = new List<Controles_Personalizados.EstacionesFijas5A>();
            for (var i = 0; i < stackPanelFijas.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesFijas5A) stackPanelFijas.Children[i];
                if (elemento.chkSeleccionada.IsChecked != true) listabuena.Add(elemento);
            }

            stackPanelFijas.Children.Clear();
            foreach (var item in listabuena) stackPanelFijas.Children.Add(item);
            for (var i = 0; i < stackPanelFijas.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesFijas5A) stackPanelFijas.Children[i];
                elemento.txtIndicativoFijas.Text = "F" + (i + 1);
            }

            lblFijas.Content = stackPanelFijas.Children.Count;
        }

        private void BtnCrearMovilesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            NuevaLineaMoviles();
            lblMoviles.Content = stackPanelMoviles.Children.Count;
        }

        private void BtnEliminarMovilesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanelMoviles.Children.Clear();
            txtNMoviles.Text = string.Empty;
            lblMoviles.Content = "";
        }

        private void btnEliminarMoviles_Seleccionadas_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same keep, rebuild and renumber steps, with the "M" prefix.
            var listabuena = new List<Controles_Personalizados.EstacionesMoviles5A>();
            for (var i = 0; i < stackPanelMoviles.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesMoviles5A) stackPanelMoviles.Children[i];
                if (elemento.chkSeleccionada.IsChecked != true) listabuena.Add(elemento);
            }

            stackPanelMoviles.Children.Clear();
            foreach (var item in listabuena) stackPanelMoviles.Children.Add(item);
            for (var i = 0; i < stackPanelMoviles.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesMoviles5A) stackPanelMoviles.Children[i];
                elemento.txtIndicativoMoviles.Text = "M" + (i + 1);
            }

            lblMoviles.Content = stackPanelMoviles.Children.Count;
        }

        private void BtnCrearPortatilesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            NuevaLineaPortatiles();
            lblPortatiles.Content = stackPanelPortatiles.Children.Count;
        }

        private void BtnEliminarPortatilesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanelPortatiles.Children.Clear();
            txtNPortatiles.Text = string.Empty;
            lblPortatiles.Content = "";
        }

        private void btnEliminarPortatiles_Seleccionadas_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same keep, rebuild and renumber steps, with the "P" prefix.
            var listabuena = new List<Controles_Personalizados.EstacionesPortatiles5A>();
            for (var i = 0; i < stackPanelPortatiles.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesPortatiles5A) stackPanelPortatiles.Children[i];
                if (elemento.chkSeleccionada.IsChecked != true) listabuena.Add(elemento);
            }

            stackPanelPortatiles.Children.Clear();
            foreach (var item in listabuena) stackPanelPortatiles.Children.Add(item);
            for (var i = 0; i < stackPanelPortatiles.Children.Count; i++)
            {
                var elemento = (Controles_Personalizados.EstacionesPortatiles5A) stackPanelPortatiles.Children[i];
                elemento.txtIndicativoPortatiles.Text = "P" + (i + 1);
            }

            lblPortatiles.Content = stackPanelPortatiles.Children.Count;
        }

        private void txtPotenciaSalida_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whenever the text changes, the background returns to white, so any highlight placed
            // on the field disappears as soon as the user edits it.
            txtPotenciaSalida.Background = Brushes.White;
        }

        private void txtClaseEmision_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtClaseEmision.Background = Brushes.White;
        }

        private void txtProvincia_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtProvincia.Background = Brushes.White;
        }

        private void txtCiudad_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtCiudad.Background = Brushes.White;
        }

        private void cmbModoOperacion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the mode MA-RU is pinned to. It switches the form to the single UHF/VHF
            // combo, hides all repeater controls and drops any repeater rows.
            if (cmbModoOperacion.SelectedIndex == 0)
            {
                cmbBandaFrecuencias.Text = "";
                cmbBandaFrecuencias.IsEnabled = false;
                lblRepetidoras.Content = "";
                txtNRepetidoras.IsEnabled = false;
                btnCrearRepetidoras.Visibility = Visibility.Hidden;
                btnEliminarRepetidoras.Visibility = Visibility.Hidden;
                btnEliminarRepetidoras_Seleccionadas.Visibility = Visibility.Hidden;
                // Repeater rows are discarded outright. txtNRepetidoras keeps its text but is
                // disabled.
                stackPanelRepetidoras.Children.Clear();
                cmbBandaFrecuencias.Visibility = Visibility.Hidden;
                cmbBandaFrecuencias.Text = "";
                cmbUhfVhf.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other mode restores the band combo and repeater controls and empties the
                // UHF/VHF combo. Power and frequency limits then follow the band combo only.
                cmbBandaFrecuencias.IsEnabled = true;
                txtNRepetidoras.IsEnabled = true;
                btnCrearRepetidoras.Visibility = Visibility.Visible;
                btnEliminarRepetidoras.Visibility = Visibility.Visible;
                btnEliminarRepetidoras_Seleccionadas.Visibility = Visibility.Visible;
                cmbUhfVhf.Visibility = Visibility.Hidden;
                cmbUhfVhf.Text = "";
                cmbBandaFrecuencias.Visibility = Visibility.Visible;
            }

            //MA-RU
            if (App_Escritorio.Clases.Persistencia.Lista1A[0].TipoServicio == "MA-RU")
            {
                // The warning appears only when a non-zero mode was picked. Forcing SelectedIndex
                // back to 0 raises this handler again, and that second pass runs the index 0
                // branch before returning here.
                if (cmbModoOperacion.SelectedIndex != 0) MessageBox.Show("El MOVIL AERONAUTICO solo hay modo de operación Símplex");
                cmbModoOperacion.SelectedIndex = 0;
                cmbUhfVhf.Text = "";
                // Under MA-RU neither band combo holds a value. Frequency and power checks then
                // rely on the MA-RU rules alone.
                cmbUhfVhf.IsEnabled = false;
            }
        }

        private void txtBandaTx_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (txtBandaTx.Text != "")
            {
                // The period-to-comma swap is written back to the box, so the user sees the comma
                // form.
                txtBandaTx.Text = txtBandaTx.Text.Replace(".", ",");
                if (AnalizarFreq(txtBandaTx.Text))
                {
                    txtBandaTx.Text = "";
                }
            }
        }

        /// <summary>
        /// Returns true when the value is invalid, which is the opposite of what a typical check
        /// returns. Callers clear the box on true.
        /// </summary>
        private bool AnalizarFreq(string freq)
        {
            var invalida = false;
            try
            {
                // Parses with the current culture after the caller's comma swap. A failure goes to
                // the catch and counts as invalid.
                var dfreq = double.Parse(freq);
                // For MA-RU the accepted range is 117.975 to 137 MHz inclusive. For example, 150
                // is rejected.
                if (App_Escritorio.Clases.Persistencia.Lista1A[0].TipoServicio == "MA-RU")
                {
                    if (dfreq < 117.975 || dfreq > 137)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia de 117.975 a 137 MHz ");
                        invalida = true;
                    }
                }

                // The band checks are independent ifs rather than else-ifs, so more than one can
                // fire. Bounds are inclusive: 138 and 174 pass, while 137,9 and 174,1 fail. Each
                // failed side shows its own message.
                if (cmbBandaFrecuencias.Text == "VHF-1 MHz" || cmbUhfVhf.Text == "VHF")
                {
                    if (dfreq < 138)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia mayor a 138 MHz");
                        invalida = true;
                    }

                    if (dfreq > 174)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 174 MHz");
                        invalida = true;
                    }
                }

                if (cmbBandaFrecuencias.Text == "VHF-5 MHz")
                {
                    if (dfreq < 138)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia mayor a 138 MHz");
                        invalida = true;
                    }

                    if (dfreq > 174)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 174 MHz");
                        invalida = true;
                    }
                }

                if (cmbBandaFrecuencias.Text == "UHF-5 MHz")
                {
                    if (dfreq < 440)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia mayor a 440 MHz");
                        invalida = true;
                    }

                    if (dfreq > 450)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 450 MHz");
                        invalida = true;
                    }
                }

                // The simplex UHF option allows the wider 440–506 MHz range. The repeater bands
                // UHF-5, UHF-6 and UHF-10 use 440–450, 488–512 and 450–470.
                if (cmbUhfVhf.Text == "UHF")
                {
                    if (dfreq < 440)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia mayor a 440 MHz");
                        invalida = true;
                    }

                    if (dfreq > 506)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 506 MHz");
                        invalida = true;
                    }
                }

                if (cmbBandaFrecuencias.Text == "UHF-6 MHz")
                {
                    if (dfreq < 488)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 488 MHz");
                        invalida = true;
                    }

                    if (dfreq > 512)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 512 MHz");
                        invalida = true;
                    }
                }

                if (cmbBandaFrecuencias.Text == "UHF-10 MHz")
                {
                    if (dfreq < 450)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 450 MHz");
                        invalida = true;
                    }

                    if (dfreq > 470)
                    {
                        MessageBox.Show("Por favor ingrese una frecuencia menor a 470 MHz");
                        invalida = true;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception from parsing or from reading Lista1A[0] is reported as an invalid
                // frequency, and the caller clears the box.
                MessageBox.Show("Por favor ingrese una frecuencia válida");
                invalida = true;
            }

            return invalida;
        }

        private void txtBandaRx_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (txtBandaRx.Text != "")
            {
                // Applies the same comma swap and validation as the Tx box, blanking the field
                // when AnalizarFreq reports it invalid.
                txtBandaRx.Text = txtBandaRx.Text.Replace(".", ",");
                if (AnalizarFreq(txtBandaRx.Text))
                {
                    txtBandaRx.Text = "";
                }
            }
        }

        private void BorrarFreq(object sender, SelectionChangedEventArgs e)
        {
            // When the newly selected item's text differs from the band combo's current text, Tx,
            // Rx and power are emptied. Values checked against the old band cannot then survive a
            // band change.
            foreach (var x in e.AddedItems)
                if (x.ToString() != cmbBandaFrecuencias.Text)
                {
                    txtBandaTx.Text = "";
                    txtBandaRx.Text = "";
                    txtPotenciaSalida.Text = "";
                }
        }
    }
}
