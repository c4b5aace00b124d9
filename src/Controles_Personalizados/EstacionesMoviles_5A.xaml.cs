/*
 * Row control for one mobile station on the 5A form. On load it fills the equipment combo with the
 * numbers of 4A equipment typed as mobile, and it restricts the AC1 box to a single letter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using App_Escritorio.Clases;

namespace App_Escritorio.Controles_Personalizados
{
    /// <summary>
    /// Lógica de interacción para EstacionesMoviles_5A.xaml
    /// </summary>
    public partial class EstacionesMoviles5A : UserControl
    {
        readonly List<string> _equipos = new List<string>();
        public EstacionesMoviles5A()
        {
            InitializeComponent();
        }
        private void EvaluarAMIE(object sender, TextCompositionEventArgs e)
        {
            var caracterIngresado = Convert.ToInt32(Convert.ToChar(e.Text));
            switch (caracterIngresado)
            {
                case 'A':
                    e.Handled = false;
                    break;
                case 'E':
                    e.Handled = false;
                    break;
                case 'I':
                    e.Handled = false;
                    break;
                case 'M':
                    e.Handled = false;
                    break;
                default:
                    e.Handled = true;
                    break;
            }
            // The one-character limit takes effect from the first keystroke onward.
            this.txtAC1Moviles.MaxLength = 1;
        }
        public void SeleccionarEquipos()
        {
            // Cleared first so that repeated loads don't duplicate entries; matching is exact, so
            // "Móvil" must match in accent and case.
            _equipos.Clear();
            foreach (var clase_4A in Persistencia.Lista4A)
            {
                if (clase_4A.Tipo=="Móvil")
                {
                    _equipos.Add(clase_4A.NEquipo);
                }
            }
        }

        private void CargarCombo(object sender, RoutedEventArgs e)
        {
            SeleccionarEquipos();
            // The combo gets a plain List, which raises no change notifications.
            this.cmbEquipoUtilizadoMoviles.ItemsSource = _equipos;
            this.lblEqpId.Visibility = Visibility.Hidden;
        }
    }
}
