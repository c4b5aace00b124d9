/*
 * Runs the main window for an MDBA filing. Buttons open modal dialogs for forms 1B, 2A, 3A, 4A,
 * 9A, 9B and 15A, menu items render PDFs, and file commands save, load and export the data kept in
 * the static Persistencia lists. Actualizar reads those lists back, shows a status text and icon
 * for each form, and enables Excel export only when the required forms are validated; it runs on
 * every mouse entry into the layout root and after an XML export or a new filing. A 15-minute
 * DispatcherTimer writes a backup copy of the data, and the closing handler offers to save before
 * it reopens MainWindow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using App_Escritorio.Clases;
using App_Escritorio.Formularios;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using static App_Escritorio.Clases.Hash;
using System.Configuration;

namespace App_Escritorio
{
    public partial class VentanaMDBA
    {
        #region Variables
        //Enlaces
        private readonly XML_MDBA _xmlMdbaEnlaces = new XML_MDBA();
        #region Parametrización
        /// <summary>
        /// Read once, when the window is constructed, from the appSettings key direccionIP; the
        /// indexer gives null when the key is absent.
        /// </summary>
        private string destino = ConfigurationSettings.AppSettings["direccionIP"];      
        #endregion

        /// <summary>
        /// Helper whose structure-building methods XmlClick calls in a fixed sequence before the
        /// XML is written.
        /// </summary>
        private Funciones ayuda = new Funciones();

        /// <summary>
        /// Supplies the random suffix for the suggested XML file name; one instance serves the
        /// whole window.
        /// </summary>
        private Random aleatorio = new Random();
        //Formularios
        private FormularioRc_1B _form1B;
        /// <summary>
        /// Each of these dialog fields is assigned a new instance on every click, so it refers only
        /// to the dialog opened most recently.
        /// </summary>
        private Formulario_RC_2A _form2A;
        private FormularioRc3A _form3A;
        private Formulario_RC_4A _form4A;
        private FormularioRc9B _form9B;
        private Formulario_RC_9A _form9A;
        private FormularioRni _formRni;
        private AcercaDe _acerca;
        private Pdfs _pdf;
        #endregion

        /// <summary>
        /// MD5 text of the last exported XML file; XmlClick sets it and shows it to the user.
        /// </summary>
        private string _codigo;

        /// <summary>
        /// Once WindowLoaded starts it, this timer raises SalvarBinMdba on the UI thread every 15
        /// minutes.
        /// </summary>
        DispatcherTimer delegadoTiempo = new DispatcherTimer();
        /// <summary>
        /// Entry count of Lista9A passed to CrearEstructuraVaciaMdba; it is updated only when that
        /// list is not empty, so otherwise it keeps the value from an earlier export.
        /// </summary>
        private int num9A;

        //Constructor 
        public VentanaMDBA()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loaded handler: starts the autosave timer, disables export until Actualizar finds the
        /// forms validated, and hides the XML and 9A-fill buttons. The empty catch swallows any
        /// exception, so a failure leaves the window open with only the steps that had already
        /// completed.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ExportarExcel.IsEnabled = false;
                //Programando para el timer que guarda el binario cada 15 min
                delegadoTiempo.Tick += SalvarBinMdba;
                // TimeSpan(hours, minutes, seconds): 0 h, 15 min, 0 s.
                delegadoTiempo.Interval = new TimeSpan(0, 15, 0);
                delegadoTiempo.Start();
                btn_XML.Visibility = Visibility.Hidden;
                btnLlenar9A.Visibility = Visibility.Hidden;
            }
            catch
            {

            }
        }

        #region Eventos de Botones

        /// <summary>
        /// Marks every text input routed here as handled, so the control it is attached to receives
        /// no typed characters.
        /// </summary>
        private void EvaluarLetras(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes; setting Owner keeps the dialog above this
        /// window.
        /// </summary>
        private void BtnRc1BClick(object sender, RoutedEventArgs e)
        {
            _form1B = new FormularioRc_1B { Owner = GetWindow(this) };
            _form1B.ShowDialog();
        }

        private void BtnRc2AClick(object sender, RoutedEventArgs e)
        {
            _form2A = new Formulario_RC_2A { Owner = GetWindow(this) };
            _form2A.ShowDialog();
        }

        private void BtnRc3AClick(object sender, RoutedEventArgs e)
        {
            _form3A = new FormularioRc3A { Owner = GetWindow(this) };
            _form3A.ShowDialog();
        }

        private void BtnRc4AClick(object sender, RoutedEventArgs e)
        {
            _form4A = new Formulario_RC_4A { Owner = GetWindow(this) };
            _form4A.ShowDialog();
        }

        private void BtnRc9BClick(object sender, RoutedEventArgs e)
        {
            // Form 9B opens only when the 1B, 2A, 3A and 4A lists are all non-empty; the single &
            // evaluates every count, but the result equals a logical AND.
            if (Persistencia.Lista1B.Count != 0 & Persistencia.Lista2A.Count != 0 &
                Persistencia.Lista3A.Count != 0 & Persistencia.Lista4A.Count != 0)
            {
                _form9B = new FormularioRc9B { Owner = GetWindow(this) };
                _form9B.ShowDialog();
            }
            else
                MessageBox.Show("Asegúrese de haber realizado correctamente los formularios RC-1B, FO-DRE-01, FO-DRE-02 y FO-DRE-04",
                    "ADVERTENCIA FO-DRE-11", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        /// <summary>
        /// Same gate as BtnRc9BClick, applied to form 9A; the warning text names the forms that
        /// must be filled in first.
        /// </summary>
        private void BtnRc9AClick(object sender, RoutedEventArgs e)
        {
            if (Persistencia.Lista1B.Count != 0 & Persistencia.Lista2A.Count != 0 &
                Persistencia.Lista3A.Count != 0 & Persistencia.Lista4A.Count != 0)
            {
                _form9A = new Formulario_RC_9A { Owner = GetWindow(this) };
                _form9A.ShowDialog();
            }
            else
                MessageBox.Show("Asegúrese de haber realizado correctamente los formularios RC-1A, FO-DRE-01, FO-DRE-02 y FO-DRE-04",
                    "ADVERTENCIA FO-DRE-10", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
#endregion

        #region Eventos de PDF

        /// <summary>
        /// Each PDF menu item creates a fresh Pdfs instance and calls the method for its form; _pdf
        /// holds that instance until the next PDF command replaces it.
        /// </summary>
        private void MenuItemForm1BClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm1B();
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

        private void MenuItemForm9AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm9A();
        }

        private void MenuItemForm9BClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm9B();
        }

        private void MenuItemForm15AClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.PdfForm15A();
        }

        /// <summary>
        /// Form 15A has two gates: all four base lists must be non-empty, and 9A or 9B must hold
        /// data. GenerarFormaRni runs to completion before the FormularioRni dialog opens. When a
        /// base list is empty, no message and no dialog appear.
        /// </summary>
        private void BtnRc15AClick(object sender, RoutedEventArgs e)
        {
            if (Persistencia.Lista1B.Count != 0 & Persistencia.Lista2A.Count != 0 &
                Persistencia.Lista3A.Count != 0 & Persistencia.Lista4A.Count != 0)
            {
                // Either some 9A entries or at least one 9B circuit is enough to pass.
                if (Persistencia.Lista9A.Count != 0 || Persistencia.Circuito9B.Count != 0)
                {
                    FormularioRni15A generar = new FormularioRni15A();
                    generar.GenerarFormaRni();
                    _formRni = new FormularioRni();
                    _formRni.Owner = GetWindow(this);
                    _formRni.ShowDialog();
                }
                else
                {
                    MessageBox.Show(
                       "Asegúrese de haber realizado correctamente los formularios RC-1A, FO-DRE-01, FO-DRE-02 y FO-DRE-04",
                       "ADVERTENCIA FO-DRE-16", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        private void MenuItemTodosClick(object sender, RoutedEventArgs e)
        {
            _pdf = new Pdfs();
            _pdf.Todos();
        }

        #endregion

        /// <summary>
        /// Closing handler. The save prompt appears only when the 1B, 2A, 3A or 4A list holds data;
        /// data in 9A, 9B or 15A alone does not bring it up. A completed save, the No choice and
        /// the no-data branch each open a new MainWindow before this window closes.
        /// </summary>
        private void Cerrar(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Persistencia.Lista1B.Count != 0 || Persistencia.Lista2A.Count != 0 ||
               Persistencia.Lista3A.Count != 0 || Persistencia.Lista4A.Count != 0)
            {
                MessageBoxResult result =
                   MessageBox.Show(
                       "Los Formularios MDBA debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.",
                       "Trámite MDBA", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // The suggested name and the .mdba filter match GuardarBinarioClick, so
                        // AbrirBinarioClick's filter lists a file saved here.
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.FileName = "Tramite_MDBA";
                        saveFileDialog.DefaultExt = ".mdba"; // Default file extension
                        saveFileDialog.Filter = "Text documents (.mdba)|*.mdba"; // Filter files by extension
                        // Cancelling the save dialog returns false, and the branch below then
                        // cancels the close, so the user stays in this window.
                        bool? resultado = saveFileDialog.ShowDialog();
                        if (resultado == true)
                        {
                            // Guarda el Binario
                            Persistencia.GuardarBinMdba(saveFileDialog.FileName);
                            new MainWindow().Show();
                        }
                        if (resultado == false)
                        {
                            e.Cancel = true;
                        }
                        break;
                    case MessageBoxResult.No:
                        new MainWindow().Show();
                        break;
                    case MessageBoxResult.Cancel:
                        // Keeps the window open and leaves the data untouched.
                        e.Cancel = true;
                        break;
                }
            }
            else
            {
                new MainWindow().Show();
            }
        }

        private void XmlClick(object sender, RoutedEventArgs e)
        {
            // Random.Next gives a non-negative int that is appended to the suggested name; for
            // example, 123456 gives Tramite_MDBA123456.
            int numero = aleatorio.Next();
            Persistencia.AsociarIds9A.Clear();
            Persistencia.CircuitosIds9B.Clear();
            //Genera la estructura vacía del XML
            if (Persistencia.Lista9A.Count != 0)
            {
                // The empty 9A structure is created only when 9A data exists, and its size comes
                // from the number of entries.
                num9A = Persistencia.Lista9A.Count;
                ayuda.CrearEstructuraVaciaMdba(num9A);

            }

            // These Funciones steps run in the order shown before any file is chosen, so they
            // still run if the user then cancels the save dialog.
            ayuda.CrearCircuitos9B();
            ayuda.AsociarEstructurasPrincipales();
            ayuda.AsociarEstructurasFijas();
            ayuda.EnlazarEstructuras();
            ayuda.AsociarPuntoPunto();
            ayuda.EnlazarEstructurasPuntoPunto();

            //PARA XML
            try
            {
                #region MOSTRAR MENSAJE
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = "Tramite_MDBA"+numero;
                saveFileDialog.DefaultExt = ".xml"; // Default file extension
                saveFileDialog.Filter = "Text documents (.xml)|*.xml"; // Filter files by extension
                bool? resultado = saveFileDialog.ShowDialog();


                if (resultado == true)
                {
                    string savePath = saveFileDialog.FileName;
                    // After the XML is written, its MD5 is computed from the saved file and
                    // displayed, and then the MDBA and MT data are cleared; a cancelled dialog
                    // leaves all data in place.
                    _xmlMdbaEnlaces.ImprimirMdbaEnlaces(savePath);
                    CalcularHash hash = new CalcularHash();
                    _codigo = hash.CalcularArchivoHash(savePath, EnumAlgoritmoHashs.MD5);
                    // The hash appears only in this message box; _codigo keeps it until the next
                    // export.
                    MessageBox.Show(_codigo);
                    Persistencia.LimpiarMdba();
                    Persistencia.LimpiarMt();
                }
                #endregion
            }
            catch(Exception s)
            {
                // Shows the full exception text; an exception thrown before the clearing calls
                // leaves the data in place.
                MessageBox.Show(s.ToString());
            }

            // Runs on every outcome, so after a successful export the status icons reflect the
            // cleared lists.
            Actualizar();
        }

        /// <summary>
        /// Manual save: writes the .mdba binary through the same Persistencia.GuardarBinMdba call
        /// used by the autosave and the close prompt, to a path the user picks.
        /// </summary>
        private void GuardarBinarioClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "Tramite_MDBA";
            saveFileDialog.DefaultExt = ".mdba"; // Default file extension
            saveFileDialog.Filter = "Text documents (.mdba)|*.mdba"; // Filter files by extension
            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                // Guarda el Binario
                Persistencia.GuardarBinMdba(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Clears the current MDBA data before reading the chosen file. The status panel is not
        /// refreshed here; it updates on the next mouse entry into the layout root.
        /// </summary>
        private void AbrirBinarioClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = ".mdba"; // Default file extension
            openFileDialog.Filter = "Text documents (.mdba)|*.mdba";// Filter files by extension
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                // Abre el Binario

                Persistencia.LimpiarMdba();
                Persistencia.LeerBinMdba(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Starts a new filing by clearing the MDBA data and refreshing the status panel straight
        /// away.
        /// </summary>
        private void BtnNuevoClick(object sender, RoutedEventArgs e)
        {
            Persistencia.LimpiarMdba();
            Actualizar();
        }

        /// <summary>
        /// Close raises the Closing event, so Cerrar's save prompt still applies.
        /// </summary>
        private void SalirClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hands a fixed web address to Process.Start, which opens it with the system's default
        /// handler.
        /// </summary>
        private void IrPágina(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.jallevik.gob.ec/");
        }

        private void InstructivoRniClick(object sender, RoutedEventArgs e)
        {
            // When the working directory contains \bin, as it does when the program runs from
            // bin\Debug, the path climbs two levels to reach the Templates folder; otherwise
            // Templates is looked up under the working directory itself.
            string path = Environment.CurrentDirectory.Contains(@"\bin") ? @"..\..\" : "";
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = path + @"Templates\Instructivo_RNI.pdf";
            process.Start();
        }
        /// <summary>
        /// Same lookup as InstructivoRniClick, used for the usage manual PDF.
        /// </summary>
        private void ManualdeUso(object sender, RoutedEventArgs e)
        {
            string path = Environment.CurrentDirectory.Contains(@"\bin") ? @"..\..\" : "";
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = path + @"Templates\INSTRUCTIVO MDBA.pdf";
            process.Start();
        }

        /// <summary>
        /// Opens the 9A fill window with no owner and without blocking; WindowLoaded hides the
        /// button that leads here.
        /// </summary>
        private void btnLlenar9A_Click(object sender, RoutedEventArgs e)
        {
            VentanaLlenar9A ventana = new VentanaLlenar9A();
            ventana.Show();
        }

        

        /// <summary>
        /// Opens FormularioRc15A without blocking and with no owner.
        /// </summary>
        private void BtnXmlClick(object sender, RoutedEventArgs e)
        {
            var form = new FormularioRc15A();
            form.Show();
        }

        private void AcercaDeClick(object sender, RoutedEventArgs e)
        {
            _acerca = new AcercaDe { Owner = GetWindow(this) };
            _acerca.ShowDialog();
        }

        #region Métodos que completan el panorama

        /// <summary>
        /// Autosave tick handler; its first parameter receives the timer, not a path. The file goes
        /// to the Temporal folder under the working directory. Any exception is reported in a Stop
        /// message box, and the timer keeps ticking, so a lasting failure shows the box again every
        /// 15 minutes.
        /// </summary>
        private void SalvarBinMdba(object pathBin, EventArgs etime)
        {
            try
            {
                // Written as Guardar writes it, so that Abrir can read it.
                Persistencia.GuardarBinMdba(Environment.CurrentDirectory + "\\Temporal\\"  + "MDBA_temporal.mdba");
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Advertencia", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Recomputes the status panel from Persistencia. For each form, an empty list shows Vacío
        /// with the cerrar icon, a first entry with Validar set shows Validado y Guardado with the
        /// ok icon, and any other case shows Guardado with the guardar icon; 15A is handled
        /// separately below. The texts written here are read back further down to decide export and
        /// the validation resets, so those checks must stay after the per-form blocks. Any
        /// exception is caught and reported as an invalid filing.
        /// </summary>
        private void Actualizar()
        {
            try
            {
                // Three icons are loaded on every call and shared by all the rows below.
                BitmapImage ok = new BitmapImage();
                ok.BeginInit();
                ok.UriSource = new Uri("../Resources/ok.ico", UriKind.Relative);
                ok.EndInit();

                BitmapImage guardar = new BitmapImage();
                guardar.BeginInit();
                guardar.UriSource = new Uri("../Resources/guardar.ico", UriKind.Relative);
                guardar.EndInit();

                BitmapImage cerrar = new BitmapImage();
                cerrar.BeginInit();
                cerrar.UriSource = new Uri("../Resources/cerrar.ico", UriKind.Relative);
                cerrar.EndInit();

                #region Lista1B
                if (Persistencia.Lista1B.Count != 0)
                {
                    // Only the first entry's Validar flag decides the row's state.
                    if (Persistencia.Lista1B[0].Validar)
                    {
                        txt1.TextAlignment = TextAlignment.Left;
                        txt1.Text = "Validado y Guardado";
                        img1.Stretch = Stretch.Fill;
                        img1.Source = ok;
                    }
                    else
                    {
                        txt1.TextAlignment = TextAlignment.Center;
                        txt1.Text = "Guardado";
                        img1.Stretch = Stretch.Fill;
                        img1.Source = guardar;
                    }
                }
                else
                {
                    txt1.TextAlignment = TextAlignment.Center;
                    txt1.Text = "Vacío";
                    img1.Stretch = Stretch.Fill;
                    img1.Source = cerrar;
                }
                #endregion

                #region Lista2A
                if (Persistencia.Lista2A.Count != 0)
                {
                    if (Persistencia.Lista2A[0].Validar)
                    {
                        txt2.TextAlignment = TextAlignment.Left;
                        txt2.Text = "Validado y Guardado";
                        img2.Stretch = Stretch.Fill;

                        img2.Source = ok;
                    }
                    else
                    {
                        txt2.TextAlignment = TextAlignment.Center;
                        txt2.Text = "Guardado";
                        img2.Stretch = Stretch.Fill;
                        img2.Source = guardar;
                    }
                }
                else
                {
                    txt2.TextAlignment = TextAlignment.Center;
                    txt2.Text = "Vacío";
                    img2.Stretch = Stretch.Fill;
                    img2.Source = cerrar;
                }
                #endregion

                #region Lista3A
                if (Persistencia.Lista3A.Count != 0)
                {
                    if (Persistencia.Lista3A[0].Validar)
                    {
                        txt3.TextAlignment = TextAlignment.Left;
                        txt3.Text = "Validado y Guardado";
                        img3.Stretch = Stretch.Fill;

                        img3.Source = ok;
                    }
                    else
                    {
                        txt3.TextAlignment = TextAlignment.Center;

                        txt3.Text = "Guardado";
                        img3.Stretch = Stretch.Fill;
                        img3.Source = guardar;
                    }
                }
                else
                {
                    txt3.TextAlignment = TextAlignment.Center;
                    txt3.Text = "Vacío";
                    img3.Stretch = Stretch.Fill;
                    img3.Source = cerrar;
                }
                #endregion

                #region Lista4A
                if (Persistencia.Lista4A.Count != 0)
                {
                    if (Persistencia.Lista4A[0].Validar)
                    {
                        txt4.TextAlignment = TextAlignment.Left;
                        txt4.Text = "Validado y Guardado";
                        img4.Stretch = Stretch.Fill;
                        img4.Source = ok;
                    }
                    else
                    {
                        txt4.TextAlignment = TextAlignment.Center;
                        txt4.Text = "Guardado";
                        img4.Stretch = Stretch.Fill;
                        img4.Source = guardar;
                    }
                }
                else
                {
                    txt4.TextAlignment = TextAlignment.Center;
                    txt4.Text = "Vacío";
                    img4.Stretch = Stretch.Fill;
                    img4.Source = cerrar;
                }
                #endregion

                #region Lista9A
                if (Persistencia.Lista9A.Count != 0)
                {
                    if (Persistencia.Lista9A[0].Validar)
                    {
                        txt9a.TextAlignment = TextAlignment.Left;
                        txt9a.Text = "Validado y Guardado";
                        img9a.Stretch = Stretch.Fill;
                        img9a.Source = ok;
                    }
                    else
                    {
                        txt9a.TextAlignment = TextAlignment.Center;
                        txt9a.Text = "Guardado";
                        img9a.Stretch = Stretch.Fill;
                        img9a.Source = guardar;
                    }
                }
                else
                {
                    txt9a.TextAlignment = TextAlignment.Center;
                    txt9a.Text = "Vacío";
                    img9a.Stretch = Stretch.Fill;
                    img9a.Source = cerrar;
                }
                #endregion

                #region Circuito9B
                if (Persistencia.Circuito9B.Count != 0)
                {
                    // The first 9B entry of the first circuit decides the 9B row; if that Lista9B
                    // is empty the index throws and the catch shows its message.
                    if (Persistencia.Circuito9B[0].Lista9B[0].Validar)
                    {
                        txt9b.TextAlignment = TextAlignment.Left;
                        txt9b.Text = "Validado y Guardado";
                        img9b.Stretch = Stretch.Fill;
                        img9b.Source = ok;
                    }
                    else
                    {
                        txt9b.TextAlignment = TextAlignment.Center;
                        txt9b.Text = "Guardado";
                        img9b.Stretch = Stretch.Fill;
                        img9b.Source = guardar;
                    }
                }
                else
                {
                    txt9b.TextAlignment = TextAlignment.Center;
                    txt9b.Text = "Vacío";
                    img9b.Stretch = Stretch.Fill;
                    img9b.Source = cerrar;
                }
                #endregion

                #region Lista15A
                // Form 15A has no Guardado state: any entry at all counts as validated.
                if (Persistencia.Lista15A.Count != 0)
                {
                    txt15.Text = "Validado y Guardado";
                    img15a.Stretch = Stretch.Fill;
                    img15a.Source = ok;
                }
                else
                {
                    txt15.TextAlignment = TextAlignment.Center;
                    txt15.Text = "Vacío";
                    img15a.Stretch = Stretch.Fill;
                    img15a.Source = cerrar;
                }
                #endregion

                // Export needs 2A, 3A and 4A validated plus at least one of 9A or 9B. For example,
                // 2A, 3A, 4A and 9B validated with 9A at Vacío enables it, while 2A at Guardado
                // disables it whatever the other rows show.
                if (txt2.Text == "Validado y Guardado" & txt3.Text == "Validado y Guardado" &
                    txt4.Text == "Validado y Guardado")
                {
                    if (txt9a.Text == "Validado y Guardado" || txt9b.Text == "Validado y Guardado")
                    {
                        ExportarExcel.IsEnabled = true;
                    }
                    else
                    {
                        ExportarExcel.IsEnabled = false;
                    }
                }
                else
                {
                    ExportarExcel.IsEnabled = false;
                }
                // If any of 1B to 4A is saved but not validated, the 9A and 9B validation flags
                // are cleared. The texts already shown stay as they are for this call; the next
                // refresh shows 9A and 9B as Guardado, which then disables export.
                if (txt1.Text == "Guardado" || txt2.Text == "Guardado" || txt3.Text == "Guardado" ||
                    txt4.Text == "Guardado")
                {
                    if (txt9a.Text == "Validado y Guardado")
                    {
                        // Only the first 9A entry carries the flag that the status row reads.
                        Persistencia.Lista9A[0].Validar = false;
                    }
                    if (txt9b.Text == "Validado y Guardado")
                    {
                        // Clears the flag on the first 9B entry of every circuit, not only the
                        // circuit that the status row reads.
                        for (var i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Por favor carge un trámite válido");
            }
        }

        /// <summary>
        /// The panel is recomputed every time the pointer enters the layout root; this is how
        /// changes made in the modal forms or by opening a file become visible.
        /// </summary>
        private void LayoutRootMouseEnter(object sender, MouseEventArgs e)
        {
            Actualizar();
        }

        /// <summary>
        /// Export gate: structure duplicates are checked first, and antenna duplicates only when
        /// none are found. Either finding clears the 9A and 9B validation flags, so the next
        /// refresh shows those rows as Guardado and disables export; only a clean check opens the
        /// Excel dialog. Any exception, including a null name that reaches RemoveDuplicates, shows
        /// ERROR.
        /// </summary>
        private void ExportarExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ///OTRA FORMA DE VALIDACIÓN PARA ESTRUCTURAS DUPLICADAS 9B.. ESTAS SON LAS QUE SE REPITEN Y LUEGO GENERAN PROBLEMAS EN LOS INDICADORES DE LOS PDFS
                if (VerificarEstructurasDuplicadas())
                {
                    MessageBox.Show("Estructuras Repetidas, Por favor asegúrese de no ingresar las mismas estructuras en los formularios FO-DRE-10 y FO-DRE-11");
                    // The status text from the last refresh decides whether the flags are reset;
                    // the ones reset are the first 9A entry and the first 9B entry of each
                    // circuit, which are the entries Actualizar reads.
                    if (txt9a.Text == "Validado y Guardado")
                    {
                        Persistencia.Lista9A[0].Validar = false;
                    }
                    if (txt9b.Text == "Validado y Guardado")
                    {
                        for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        }
                    }
                }
                else if (VerificarAntenasDuplicadas())
                {
                    MessageBox.Show("Antenas Repetidas, Por favor asegúrese de no ingresar las mismas antenas en los formularios FO-DRE-10 y FO-DRE-11");
                    if (txt9a.Text == "Validado y Guardado")
                    {
                        Persistencia.Lista9A[0].Validar = false;
                    }
                    if (txt9b.Text == "Validado y Guardado")
                    {
                        for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        }
                    }
                }
                else
                {
                    // Excel opens modally, so this handler returns only after that window closes.
                    Excel ventana = new Excel();
                    ventana.ShowDialog();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ERROR");
            }
        }

        /// <summary>
        /// Collects every structure name in the filing: two from each 9A entry, one from each 9B
        /// entry and one from each fixed station in every circuit. A repeat anywhere counts,
        /// including one inside a single form. For example, a 9A entry naming E1 and E2 plus a 9B
        /// entry naming E1 gives 3 names but only 2 unique ones, so the method returns true.
        /// </summary>
        private bool VerificarEstructurasDuplicadas()
        {
            bool respuesta = false;
            List<string> EstructurasDuplicadas = new List<string>(); ;
            foreach (Clase_9A Parte1 in Persistencia.Lista9A)
            {
                EstructurasDuplicadas.Add(Parte1.EstructuraAsociada1);
                EstructurasDuplicadas.Add(Parte1.EstructuraAsociada2);
            }
            for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
            {
                foreach (Clase_9B Parte1 in Persistencia.Circuito9B[i].Lista9B)
                {
                    EstructurasDuplicadas.Add(Parte1.EstructuraAsociada1);
                }

                foreach (ClaseEstacionesFijas_9B Parte2 in Persistencia.Circuito9B[i].ListaEstacionesFijas9B)
                {
                    EstructurasDuplicadas.Add(Parte2.EstructuraAsociada2);
                }
            }
            if (RemoveDuplicates(EstructurasDuplicadas).Count != EstructurasDuplicadas.Count) //si el numero de elementos en la lista postiblemente duplicada es diferente a la lista original sin repetidos
            {
                respuesta = true;
            }
            return respuesta;
        }

        /// <summary>
        /// Same collection as VerificarEstructurasDuplicadas, but it reads the antenna fields
        /// instead of the structure fields.
        /// </summary>
        private bool VerificarAntenasDuplicadas()
        {
            bool respuesta = false;
            List<string> AntenasDuplicadas = new List<string>();
            foreach (Clase_9A Parte1 in Persistencia.Lista9A)
            {
                AntenasDuplicadas.Add(Parte1.AntenaAsociada1);
                AntenasDuplicadas.Add(Parte1.AntenaAsociada2);
            }
            for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
            {
                foreach (Clase_9B Parte1 in Persistencia.Circuito9B[i].Lista9B)
                {
                    AntenasDuplicadas.Add(Parte1.AntenaAsociada1);
                }

                foreach (ClaseEstacionesFijas_9B Parte2 in Persistencia.Circuito9B[i].ListaEstacionesFijas9B)
                {
                    AntenasDuplicadas.Add(Parte2.AntenaAsociada2);
                }
            }
            if (RemoveDuplicates(AntenasDuplicadas).Count != AntenasDuplicadas.Count) //si el numero de elementos en la lista postiblemente duplicada es diferente a la lista original sin repetidos
            {
                respuesta = true;
            }
            return respuesta;
        }
        /// <summary>
        /// Keeps the first occurrence of each string in its original order, using the dictionary as
        /// a set of names already seen; every value stored is 0, and only the keys matter. For
        /// example, [A, B, A, C] returns [A, B, C]. The default comparer is case-sensitive, so E1
        /// and e1 both stay. An empty input returns an empty list, and a null entry makes
        /// ContainsKey throw ArgumentNullException.
        /// </summary>
        public List<string> RemoveDuplicates(List<string> inputList) //funcion para borrar duplicados en la lista
        {
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<string> finalList = new List<string>();

            foreach (var currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue))
                {
                    uniqueStore.Add(currValue, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }
        #endregion  
    }
}
