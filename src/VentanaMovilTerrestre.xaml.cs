/*
 * Window for the land-mobile procedure. Its buttons open each form as a modal dialog, and the
 * later forms only open once the earlier Persistencia lists have rows. Its menus build PDFs, save
 * or open the procedure as a .mt file, and write one XML file per circuit. A timer started on load
 * saves a .mt copy every 15 minutes. Actualizar redraws the status of each form whenever the
 * pointer enters the layout, and closing the window asks whether to save before it reopens
 * MainWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using App_Escritorio.Clases;
using App_Escritorio.Formularios;
using Microsoft.Win32;

namespace App_Escritorio
{
    /// <summary>
    /// Ventana del trámite Móvil Terrestre: abre sus formularios (RC-1A, FO-DRE-01, 02, 04, 05 y 16) y guarda,
    /// abre, imprime y exporta el trámite.
    /// </summary>
    public partial class VentanaMovilTerrestre
    {
        /// <summary>
        /// Each PDF menu handler puts a new Pdfs here, so the field only holds the one made by the
        /// last click.
        /// </summary>
        private Pdfs _pdf;

        /// <summary>
        /// Started in WindowLoaded and stopped in Cerrar, but only when the close goes ahead.
        /// </summary>
        DispatcherTimer delegadoTiempo = new DispatcherTimer();

        //Constructor
        public VentanaMovilTerrestre()
        {
            InitializeComponent();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Stays disabled until Actualizar finds forms 2, 3, 4 and 5A all validated.
            ExportarExcel.IsEnabled = false;
            //Programando para el timer que guarda el binario cada 15 min
            delegadoTiempo.Tick += SalvarBinMt;
            // The first autosave happens 15 minutes after load, not at once.
            delegadoTiempo.Interval = new TimeSpan(0, 15, 0);
            delegadoTiempo.Start();
        }

        #region Eventos de Botones

        /// <summary>
        /// Marks every text composition it receives as handled, whatever the character is; nothing
        /// is checked.
        /// </summary>
        private void EvaluarLetras(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        private void BtnRc1AClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this window until the form closes, and this window is the form's
            // owner.
            new Formulario_RC_1A { Owner = GetWindow(this) }.ShowDialog();
        }

        private void BtnRc2AClick(object sender, RoutedEventArgs e)
        {
            new Formulario_RC_2A { Owner = GetWindow(this) }.ShowDialog();
        }

        private void BtnRc3AClick(object sender, RoutedEventArgs e)
        {
            new FormularioRc3A { Owner = GetWindow(this) }.ShowDialog();
        }

        private void BtnRc4AClick(object sender, RoutedEventArgs e)
        {
            new Formulario_RC_4A { Owner = GetWindow(this) }.ShowDialog();
        }

        private void BtnRc5AClick(object sender, RoutedEventArgs e)
        {
            //Formato5A lee Lista1A[0] al cargarse
            if (Persistencia.Lista1A.Count != 0 & Persistencia.Lista2A.Count != 0 &
                Persistencia.Lista3A.Count != 0 & Persistencia.Lista4A.Count != 0)
            {
                // Reached only when all four lists have rows; the bool & evaluates every count but
                // gives the same result as &&.
                new FormularioRc5A { Owner = GetWindow(this) }.ShowDialog();
            }
            else
                MessageBox.Show("Asegúrese de haber realizado correctamente los formularios RC-1A, FO-DRE-01, FO-DRE-02 y FO-DRE-04",
                    "ADVERTENCIA FO-DRE-05", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void BtnRc15AClick(object sender, RoutedEventArgs e)
        {
            // When any of these four lists is empty, the click does nothing and shows no message;
            // only a missing 5A circuit shows a warning.
            if (Persistencia.Lista1A.Count != 0 & Persistencia.Lista2A.Count != 0 &
                Persistencia.Lista3A.Count != 0 & Persistencia.Lista4A.Count != 0)
            {
                if (Persistencia.Circuitos5A.Count != 0)
                {
                    // GenerarFormaRni runs on a FormularioRni15A that is not kept, and it runs
                    // before the FormularioRni dialog opens.
                    new FormularioRni15A().GenerarFormaRni();
                    new FormularioRni { Owner = GetWindow(this) }.ShowDialog();
                }
                else
                {
                    MessageBox.Show(
                       "Asegúrese de haber realizado correctamente los formularios RC-1A, FO-DRE-01, FO-DRE-02, FO-DRE-04 y FO-DRE-05",
                       "ADVERTENCIA FO-DRE-16", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        #endregion

        #region Eventos de PDF

        private void MenuItemForm1AClick(object sender, RoutedEventArgs e)
        {
            // A fresh Pdfs is built on every click, so no state carries over from an earlier
            // export.
            _pdf = new Pdfs();
            _pdf.PdfForm1A();
        }

        private void MenuItemForm2AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm2A();
        }

        private void MenuItemForm3AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm3A();
        }

        private void MenuItemForm4AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm4A();
        }

        private void MenuItemForm5AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm5A();
        }

        private void MenuItemForm15AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm15A();
        }

        private void MenuItemTodosClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.TodosMt();
        }

        #endregion

        private void Cerrar(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only rows in 1A–4A prompt for a save; data held only in Circuitos5A or Lista15A
            // closes with no prompt.
            if (Persistencia.Lista1A.Count != 0 || Persistencia.Lista2A.Count != 0 ||
               Persistencia.Lista3A.Count != 0 || Persistencia.Lista4A.Count != 0)
            {
                MessageBoxResult result =
                   MessageBox.Show(
                       "Los Formularios Móvil Terrestre deben ser guardados. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.",
                       "Trámite Móvil Terrestre", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.FileName = "Tramite_MT";
                        saveFileDialog.DefaultExt = ".mt"; // Default file extension
                        saveFileDialog.Filter = "Text documents (.mt)|*.mt"; // Filter files by extension
                        // If the user dismisses the save dialog, the close is cancelled rather
                        // than discarding the data.
                        if (saveFileDialog.ShowDialog() == true)
                        {
                            // Guarda el Binario
                            Persistencia.GuardarBinMovTerr(saveFileDialog.FileName);
                            // A new MainWindow is shown so the user can pick a form again, and its
                            // constructor sets the es-EC culture again.
                            new MainWindow().Show();
                        }
                        else
                        {
                            // Setting Cancel keeps the window open, and it also keeps the autosave
                            // timer running.
                            e.Cancel = true;
                        }
                        break;
                    case MessageBoxResult.No:
                        // No leaves without saving, and Persistencia is not cleared here.
                        new MainWindow().Show();
                        break;
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            else
            {
                new MainWindow().Show();
            }
            // El autoguardado no sigue tras cerrar la ventana
            if (!e.Cancel) delegadoTiempo.Stop();
        }

        /// <summary>
        /// Los pasos de Limpiar, Crear MFT y Llenar MFT del FormularioRc15A sobre un solo Funciones, luego un XML por
        /// circuito: XML_Aeronautico para el móvil aeronáutico (MA-RU), XML_MT para los demás.
        /// </summary>
        private void XmlClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var ayuda = new Funciones();
                // Both id lists are emptied before CrearCircuitosMt and the Asignar steps run; the
                // circuits are built before repeaters, fixed, mobile and portable stations are
                // assigned.
                Persistencia.AsociacionIds.Clear();
                Persistencia.CircuitosIds5A.Clear();
                ayuda.CrearCircuitosMt();
                ayuda.AsignarRepetidoras();
                ayuda.AsignarFijas();
                ayuda.AsignarMoviles();
                ayuda.AsignarPortatiles();

                // One save dialog appears per circuit; the index is 0-based but the suggested name
                // is 1-based, e.g. i = 0 suggests "Tramite_MT_Circuito1". Cancelling a dialog
                // skips that circuit only.
                for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.FileName = "Tramite_MT_Circuito" + (i + 1);
                    saveFileDialog.DefaultExt = ".xml"; // Default file extension
                    saveFileDialog.Filter = "Text documents (.xml)|*.xml"; // Filter files by extension
                    if (saveFileDialog.ShowDialog() == true)
                    {
                        string savePath = saveFileDialog.FileName;
                        // The writer depends only on the first 1A row, so every circuit in one
                        // export goes through the same writer.
                        if (Persistencia.Lista1A[0].TipoServicio == "MA-RU")
                            new XML_Aeronautico().ImprimirFijoMovil(savePath, i);
                        else
                            new XML_MT().ImprimirFijoMovil(savePath, i);
                        // After each file is written, its MD5 hash is shown in a message box.
                        MessageBox.Show(new Hash.CalcularHash().CalcularArchivoHash(savePath, Hash.EnumAlgoritmoHashs.MD5));
                    }
                }
            }
            catch (Exception s)
            {
                // The full exception text is shown, and circuits after the failing one are not
                // offered.
                MessageBox.Show(s.ToString());
            }
        }

        private void GuardarBinarioClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "Tramite_MT";
            saveFileDialog.DefaultExt = ".mt"; // Default file extension
            saveFileDialog.Filter = "Text documents (.mt)|*.mt"; // Filter files by extension
            // Writes the same .mt format as the autosave and the save on close, so
            // AbrirBinarioClick can read any of them.
            if (saveFileDialog.ShowDialog() == true)
            {
                // Guarda el Binario
                Persistencia.GuardarBinMovTerr(saveFileDialog.FileName);
            }
        }

        private void AbrirBinarioClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = ".mt"; // Default file extension
            openFileDialog.Filter = "Text documents (.mt)|*.mt";// Filter files by extension
            if (openFileDialog.ShowDialog() == true)
            {
                // Abre el Binario
                Persistencia.LimpiarMt();
                Persistencia.LeerBinMovTerr(openFileDialog.FileName);
            }
        }

        private void BtnNuevoClick(object sender, RoutedEventArgs e)
        {
            // Actualizar then shows every form as "Vacío" and disables the Excel export.
            Persistencia.LimpiarMt();
            Actualizar();
        }

        private void SalirClick(object sender, RoutedEventArgs e)
        {
            // Close raises Cerrar, so the save prompt applies here too.
            Close();
        }

        private void AcercaDeClick(object sender, RoutedEventArgs e)
        {
            new AcercaDe { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ExportarExcelClick(object sender, RoutedEventArgs e)
        {
            // Opened as a modal dialog with no owner set.
            new ExcelMT().ShowDialog();
        }

        #region Métodos que completan el panorama

        /// <summary>
        /// Both parameters are unused; DispatcherTimer runs this on the UI thread. Any exception is
        /// shown, and the timer keeps ticking.
        /// </summary>
        private void SalvarBinMt(object pathBin, EventArgs etime)
        {
            try
            {
                // Written as Guardar writes it, so that Abrir can read it.
                Persistencia.GuardarBinMovTerr(Environment.CurrentDirectory + "\\Temporal\\" + "MT_temporal.mt");
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Advertencia", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Pone el estado de un formulario: Vacío, Guardado o Validado y Guardado, con su icono
        /// </summary>
        private static void Estado(TextBox txt, Image img, bool guardado, bool validado)
        {
            // validado wins over guardado: (true, true) gives "Validado y Guardado", ok.ico and
            // left alignment; (true, false) gives "Guardado", guardar.ico and centering; (false,
            // false) gives "Vacío" and cerrar.ico.
            txt.TextAlignment = validado ? TextAlignment.Left : TextAlignment.Center;
            txt.Text = validado ? "Validado y Guardado" : guardado ? "Guardado" : "Vacío";
            img.Stretch = Stretch.Fill;
            img.Source = new BitmapImage(new Uri("../Resources/" + (validado ? "ok" : guardado ? "guardar" : "cerrar") + ".ico", UriKind.Relative));
        }

        private void Actualizar()
        {
            try
            {
                // A form counts as validated from its first row's Validar; the && guard keeps [0]
                // from being read on an empty list.
                Estado(txt1, img1, Persistencia.Lista1A.Count != 0, Persistencia.Lista1A.Count != 0 && Persistencia.Lista1A[0].Validar);
                Estado(txt2, img2, Persistencia.Lista2A.Count != 0, Persistencia.Lista2A.Count != 0 && Persistencia.Lista2A[0].Validar);
                Estado(txt3, img3, Persistencia.Lista3A.Count != 0, Persistencia.Lista3A.Count != 0 && Persistencia.Lista3A[0].Validar);
                Estado(txt4, img4, Persistencia.Lista4A.Count != 0, Persistencia.Lista4A.Count != 0 && Persistencia.Lista4A[0].Validar);
                // For 5A, only the first circuit's first Lista5A row decides the status.
                Estado(txt5a, img5a, Persistencia.Circuitos5A.Count != 0,
                    Persistencia.Circuitos5A.Count != 0 && Persistencia.Circuitos5A[0].Lista5A[0].Validar);
                // Form 16 has no separate validated flag, so any row shows it as "Validado y
                // Guardado".
                Estado(txt15, img15a, Persistencia.Lista15A.Count != 0, Persistencia.Lista15A.Count != 0);

                // Forms 1A and 16 are not required for export; forms 2, 3, 4 and 5A must all read
                // "Validado y Guardado".
                ExportarExcel.IsEnabled = txt2.Text == "Validado y Guardado" & txt3.Text == "Validado y Guardado" &
                    txt4.Text == "Validado y Guardado" & txt5a.Text == "Validado y Guardado";

                // If 5A is validated while any of 1A–4A is only saved, every circuit's first 5A
                // row loses Validar. The labels drawn in this pass stay as they are, and the next
                // refresh shows 5A as "Guardado" and disables Excel.
                if ((txt1.Text == "Guardado" || txt2.Text == "Guardado" || txt3.Text == "Guardado" ||
                    txt4.Text == "Guardado") && txt5a.Text == "Validado y Guardado")
                {
                    for (var i = 0; i < Persistencia.Circuitos5A.Count; i++)
                    {
                        Persistencia.Circuitos5A[i].Lista5A[0].Validar = false;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the refresh ends up here, and the labels not yet reached
                // keep their earlier text.
                MessageBox.Show("Por favor carge un trámite válido");
            }
        }

        private void LayoutRootMouseEnter(object sender, MouseEventArgs e)
        {
            // Runs on every entry of the pointer into the layout root, so labels catch up after a
            // modal form or an opened file once the pointer comes back.
            Actualizar();
        }
        #endregion
    }
}
