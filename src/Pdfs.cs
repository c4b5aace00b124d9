namespace App_Escritorio
{
  using System;
  using System.Globalization;
  using System.IO;
  using System.Windows;
  using App_Escritorio.Clases;
  using iTextSharp.text;
  using iTextSharp.text.pdf;
  using Microsoft.Win32;

  /// <summary>
  /// Clase que genera un documento pdf ya relleno con la informacion
  /// ingresada anteriormente.
  /// </summary>
  internal class Pdfs
  {
    /// <summary>
    /// Metodo que genera el PdfForm1B.
    /// </summary>
    public void PdfForm1B()
    {
      // Guard on the shared list. With no Clase_1B record, the dialog never opens and the method
      // ends at the message in the else branch. With several records, only the first one (index 0)
      // is printed; later ones are ignored by this method.
      if (Persistencia.Lista1B.Count != 0)
      {
        // The template is found relative to Environment.CurrentDirectory. When that path contains
        // "\bin" (running from bin\Debug, for example), the prefix ..\..\ climbs two levels first,
        // so ...\proyecto\bin\Debug resolves the template to
        // ...\proyecto\Templates\Forma_Legal_1B.pdf. Otherwise the bare relative path
        // Templates\... is used from the current directory.
        string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Legal_1B.pdf";
        // FileName is only the suggested name shown in the dialog. DefaultExt adds .pdf when the
        // user types a name without an extension. The filter lists only *.pdf files.
        var dlg = new SaveFileDialog() { FileName = "Forma_Legal_1B", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        // ShowDialog returns bool?. Testing != true treats both false (the user cancelled) and
        // null as a cancel, so the method returns before any file is created.
        if (dlg.ShowDialog() != true)
        {
          return;
        }

        // Full path chosen by the user. It receives the filled form directly, with no temporary
        // copy in between.
        string paginaRellenar = dlg.FileName;
        // FileMode.Create creates the file, or truncates an existing one, at this point, before
        // any field is written. The stamper reads the template through PdfReader and writes the
        // modified document into this FileStream. Its Close later flushes and closes that stream.
        // A failure to open the template is not caught in this method.
        var stamper = new PdfStamper(new PdfReader(templatePath), new FileStream(paginaRellenar, FileMode.Create));
        // AcroFields exposes the template's form fields by their full names. Every SetField below
        // must use the exact field name from the PDF, including spaces and case.
        AcroFields fields = stamper.AcroFields;

        // set form 'semantics'
        var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
        // Registers Helvetica with Cp1252 encoding as a fallback font. It is used when a field's
        // own font cannot show a character, which covers the accented Spanish letters (á, é, ñ)
        // that appear in company and person names.
        fields.AddSubstitutionFont(baseFont);

        // One-letter code written to the request-object field. It stays empty when ObjetoSolicitud
        // matches none of the three options below, and an empty string is then written to the
        // form.
        string elegimosObjeto = string.Empty;

        // Two-letter system-type code, filled from TipoUso. It stays empty for any value other
        // than the two handled below.
        string elegimosTipoSistema = string.Empty;

        // Index 0 is safe here because the outer check already proved the list has at least one
        // element.
        Clase_1B clase = Persistencia.Lista1B[0];
        // The three tests are separate ifs, not else-if. Since the options are distinct strings,
        // at most one assignment runs. The comparison is exact and ordinal, so "Renovación" maps
        // to "R" but the unaccented "Renovacion" leaves the code empty.
        if (clase.ObjetoSolicitud == "Registro")
        {
          elegimosObjeto = "E";
        }

        if (clase.ObjetoSolicitud == "Renovación")
        {
          elegimosObjeto = "R";
        }

        if (clase.ObjetoSolicitud == "Modificación")
        {
          elegimosObjeto = "M";
        }

        // TipoUso is compared to exactly "Privado" and "Explotación". Any other text, including
        // null, leaves elegimosTipoSistema as the empty string.
        if (clase.TipoUso == "Privado")
        {
          elegimosTipoSistema = "PR";
        }

        if (clase.TipoUso == "Explotación")
        {
          elegimosTipoSistema = "EX";
        }

        // Only the field writes and the final Close are inside the try. An exception from any
        // SetField or from closing is logged and the user is asked to complete form RC-1B.
        try
        {
          // "D" is the long date pattern of the current thread culture, so the wording and order
          // of the printed date follow the machine's regional settings. The same string goes to
          // both date fields.
          string fecha = DateTime.Today.ToString("D");
          // The choice fields receive the short codes computed above, not the text shown in the
          // application.
          fields.SetField("OBJETO DE LA SOLICITUD", elegimosObjeto);
          fields.SetField("TIPO DE SISTEMA", elegimosTipoSistema);
          fields.SetField("RUC", clase.Ruc);
          fields.SetField("NOMBRE DE LA EMPRESA", clase.NombreEmpresa);
          fields.SetField("ACTIVIDAD DE LA EMPRESA", clase.ActividadEmpresa);
          fields.SetField("PROVINCIA", clase.ProvinciaEmpresa);
          fields.SetField("CIUDAD", clase.CiudadEmpresa);
          fields.SetField("DIRECCION", clase.DireccionEmpresa);
          // The field name contains two spaces between TELEFONO and FAX. It must stay that way to
          // match the template's field.
          fields.SetField("TELEFONO  FAX", clase.TelefonoEmpresa);
          fields.SetField("NOMBRES", clase.NombresRepresentanteLegal);
          fields.SetField("APELLIDO MATERNO", clase.ApellidoMaternoRepresentanteLegal);
          fields.SetField("APELLIDO PATERNO", clase.ApellidoPaternoRepresentanteLegal);
          fields.SetField("CI", clase.CedulaRepresentanteLegal);
          // Full name built as given names, paternal surname, maternal surname, separated by
          // single spaces. Given names "X", paternal "Y" and maternal "Z" print as "X Y Z". A null
          // part becomes an empty string, which still leaves its separating space.
          fields.SetField("NOMBRE", clase.NombresRepresentanteLegal + " " + clase.ApellidoPaternoRepresentanteLegal + " " + clase.ApellidoMaternoRepresentanteLegal);
          fields.SetField("CARGO", clase.CargoRepresentante);
          fields.SetField("email", clase.MailRepresentante);
          // LIC PROF receives the same cédula value already written to CI.
          fields.SetField("LIC PROF", clase.CedulaRepresentanteLegal);
          fields.SetField("FECHA", fecha);
          fields.SetField("FECHA_2", fecha);
          // Flattening turns every field into static page content. The saved PDF shows the values
          // but no longer has fillable fields.
          stamper.FormFlattening = true;
          // Closing the stamper writes the flattened document and, with the writer's default
          // CloseStream setting, also closes the FileStream opened above.
          stamper.Close();
        }
        catch (Exception ex)
        {
          // Full exception text goes to the console, which is only visible when the process has
          // one. The user sees the generic message below.
          Console.WriteLine("Exception: {0}", ex.ToString());
          // Shown for any exception in the try block, whatever its cause.
          MessageBox.Show("Ingrese todos los datos correspondientes al Formulario RC-1B");
        }
      }
      else
      {
        // Reached when no RC-1B data has been entered. No dialog is shown and no file is touched.
        MessageBox.Show("Ingrese Información en el Formulario RC-1B");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm1A.
    /// </summary>
    public void PdfForm1A()
    {
      // Same flow as PdfForm1B, applied to the first Clase_1A record, with two extra choice
      // fields: frequency-use type and service.
      if (Persistencia.Lista1A.Count != 0)
      {
        // Path rule as in PdfForm1B: the ..\..\ prefix applies only when the current directory
        // contains "\bin". The template file here is Forma_Legal_1A.pdf.
        string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Legal_1A.pdf";
        // Suggested output name Forma_Legal_1A. The extension and filter handling are the same as
        // for the 1B form.
        var dlg = new SaveFileDialog() { FileName = "Forma_Legal_1A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        // Cancel or null returns before the output file is created.
        if (dlg.ShowDialog() != true)
        {
          return;
        }

        string paginaRellenar = dlg.FileName;
        // The output file is created or truncated here, ahead of the field writes.
        var stamper = new PdfStamper(new PdfReader(templatePath), new FileStream(paginaRellenar, FileMode.Create));
        AcroFields fields = stamper.AcroFields;

        // set form 'semantics'
        var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
        // Same Cp1252 Helvetica fallback, so accented characters in the Clase_1A values can be
        // rendered.
        fields.AddSubstitutionFont(baseFont);
        // Only the first record of Lista1A is printed. The count check above guarantees that index
        // 0 exists.
        Clase_1A clase1A = Persistencia.Lista1A[0];

        // Four codes are derived from the record. Each starts empty and stays empty when the
        // stored text matches none of its options.
        string elegimosObjeto = string.Empty;

        string elegimosTipoSistema = string.Empty;

        string elegimosTipoUsoFrecuencias = string.Empty;

        string elegimosServicio = string.Empty;

        // ObjetoSolicitud options for this form: Concesión→C, Renovación→R, Modificación→M,
        // Frecuencias Temporales→T. Matching is exact, including accents and the space in the last
        // option.
        if (clase1A.ObjetoSolicitud == "Concesión")
        {
          elegimosObjeto = "C";
        }

        if (clase1A.ObjetoSolicitud == "Renovación")
        {
          elegimosObjeto = "R";
        }

        if (clase1A.ObjetoSolicitud == "Modificación")
        {
          elegimosObjeto = "M";
        }

        if (clase1A.ObjetoSolicitud == "Frecuencias Temporales")
        {
          elegimosObjeto = "T";
        }

        // TipoSistema→"PR" or "EX". This reads the TipoSistema property, whereas the 1B form reads
        // TipoUso for the same field.
        if (clase1A.TipoSistema == "Privado")
        {
          elegimosTipoSistema = "PR";
        }

        if (clase1A.TipoSistema == "Explotación")
        {
          elegimosTipoSistema = "EX";
        }

        // TipoUsoFreq maps Privativo→PR, Comunitario→CO, Explotación→XP, Restringido→RE and
        // Social→SO. Note that Explotación becomes XP here but EX in the system-type field.
        if (clase1A.TipoUsoFreq == "Privativo")
        {
          elegimosTipoUsoFrecuencias = "PR";
        }

        if (clase1A.TipoUsoFreq == "Comunitario")
        {
          elegimosTipoUsoFrecuencias = "CO";
        }

        if (clase1A.TipoUsoFreq == "Explotación")
        {
          elegimosTipoUsoFrecuencias = "XP";
        }

        if (clase1A.TipoUsoFreq == "Restringido")
        {
          elegimosTipoUsoFrecuencias = "RE";
        }

        if (clase1A.TipoUsoFreq == "Social")
        {
          elegimosTipoUsoFrecuencias = "SO";
        }

        // TipoServicio maps FM-RDV→RD, FM-SB→SB, FM-RA→RA, F-ER→ER, FMS-FS→FS and FM-TR→TR. The
        // hyphens and letters must match exactly.
        if (clase1A.TipoServicio == "FM-RDV")
        {
          elegimosServicio = "RD";
        }

        if (clase1A.TipoServicio == "FM-SB")
        {
          elegimosServicio = "SB";
        }

        if (clase1A.TipoServicio == "FM-RA")
        {
          elegimosServicio = "RA";
        }

        if (clase1A.TipoServicio == "F-ER")
        {
          elegimosServicio = "ER";
        }

        if (clase1A.TipoServicio == "FMS-FS")
        {
          elegimosServicio = "FS";
        }

        if (clase1A.TipoServicio == "FM-TR")
        {
          elegimosServicio = "TR";
        }

        // As in PdfForm1B, only the writes and Close are guarded. A failure shows the RC-1A
        // message and the method ends.
        try
        {
          string fecha = DateTime.Today.ToString("D");
          fields.SetField("OBJETO DE LA SOLICITUD", elegimosObjeto);
          fields.SetField("TIPO DE SISTEMA", elegimosTipoSistema);
          // The frequency-use and service fields exist only on the 1A template, so they are
          // written here and not in PdfForm1B.
          fields.SetField("TIPO DE USO DE FRECUENCIAS", elegimosTipoUsoFrecuencias);
          fields.SetField("SERVICIO", elegimosServicio);
          fields.SetField("RUC", clase1A.Ruc);
          fields.SetField("NOMBRE DE LA EMPRESA", clase1A.NombreEmpresa);
          fields.SetField("ACTIVIDAD DE LA EMPRESA", clase1A.ActividadEmpresa);
          fields.SetField("PROVINCIA", clase1A.ProvinciaEmpresa);
          fields.SetField("CIUDAD", clase1A.CiudadEmpresa);
          fields.SetField("DIRECCION", clase1A.DireccionEmpresa);
          fields.SetField("TELEFONO  FAX", clase1A.TelefonoEmpresa);
          fields.SetField("NOMBRES", clase1A.NombresRepresentanteLegal);
          fields.SetField("APELLIDO MATERNO", clase1A.ApellidoMaternoRepresentanteLegal);
          fields.SetField("APELLIDO PATERNO", clase1A.ApellidoPaternoRepresentanteLegal);
          fields.SetField("CI", clase1A.CedulaRepresentanteLegal);
          // Full name in given-names, paternal, maternal order, joined with single spaces, the
          // same as the 1B NOMBRE field.
          fields.SetField("NOMBRE", clase1A.NombresRepresentanteLegal + " " + clase1A.ApellidoPaternoRepresentanteLegal + " " + clase1A.ApellidoMaternoRepresentanteLegal);
          fields.SetField("CARGO", clase1A.CargoRepresentante);
          // This template names its mail field "e-mail", while the 1B template uses "email". Each
          // call must match its own template.
          fields.SetField("e-mail", clase1A.MailRepresentante);
          // The company address is written twice, once to DIRECCION and once to this combined
          // city-street-number field.
          fields.SetField("DIRECCION CIUDAD, CALLE Y No", clase1A.DireccionEmpresa);
          fields.SetField("FECHA", fecha);
          fields.SetField("FECHA_2", fecha);
          // Flattening freezes the values as page content before Close writes and closes the
          // output file.
          stamper.FormFlattening = true;
          stamper.Close();
        }
        catch (Exception ex)
        {
          // Console log plus a prompt to complete RC-1A. This runs for any exception inside the
          // try.
          Console.WriteLine("Exception: {0}", ex.ToString());
          MessageBox.Show("Ingrese todos los datos correspondientes al Formulario RC-1A");
        }
      }
      else
      {
        // No Clase_1A record exists, so nothing is generated.
        MessageBox.Show("Ingrese Información en el Formulario RC-1A");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm2A.
    /// </summary>
    public void PdfForm2A()
    {
      // Structure form. Every record in Lista2A is printed, three per template copy, so this
      // method, unlike the legal forms, uses all entries of the list.
      if (Persistencia.Lista2A.Count != 0)
      {
        // Suggested name Forma_Estructura_2A. Only the result == true path below does any work.
        var dlg = new SaveFileDialog() { FileName = "Forma_Estructura_2A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        // A false or null dialog result skips everything and the method returns with no file
        // written.
        if (result == true)
        {
          // Running structure number written to the ESTRUCTURA fields. It is not reset between
          // template copies, so seven records are numbered 1 to 7 across three pages.
          int nautomatico = 1;
          // The output file is opened here and closed only after the using block, once PdfCopy has
          // been disposed.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          // Empty Document that PdfCopy writes into. Its page size does not matter because
          // imported pages keep their own size.
          var document = new Document();
          // PdfCopy appends whole pages from other readers. The using disposes it even if an
          // exception escapes the loop.
          using (var copy = new PdfCopy(document, ms))
          {
            // The document must be opened before the first AddPage. PdfCopy cannot accept pages
            // into a closed document.
            document.Open();
            // Sets the page layout mode that PdfCopy records in the output.
            copy.SetLinearPageMode();

            // Holds the most recent reader over a filled copy. Only the last one is closed after
            // the loop, because each iteration replaces it.
            PdfReader reader = null;
            // Initial buffer. Each iteration replaces it with a fresh MemoryStream so every
            // template copy starts empty.
            MemoryStream tempStream = new MemoryStream();
            // Steps through the list three records at a time. With 7 records, i takes the values
            // 0, 3 and 6: the first two copies are full, and the third fills only its first block,
            // with record 7.
            for (int i = 0; i < Persistencia.Lista2A.Count; i += 3)
            {
              // A new buffer per copy. Reusing one would append a second PDF after the first
              // inside the same stream.
              tempStream = new MemoryStream();
              PdfReader readerRead;
              // Template path rebuilt on every pass. The same ..\..\ rule applies when the current
              // directory contains "\bin".
              string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Estructuras_2A.pdf";
              readerRead = new PdfReader(templatePath);
              // Each group gets its own PdfReader and PdfStamper over a fresh template. Every copy
              // has identical field names, so copies are filled separately and only joined later
              // as flattened pages.
              PdfStamper stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields = stamper.AcroFields;

              // set form 'semantics'
              var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
              // Substitution font registered per copy, since each stamper has its own AcroFields.
              fields.AddSubstitutionFont(baseFont);
              // First record of the group goes into the unsuffixed fields. The records at i+1 and
              // i+2 go into the fields ending in _2 and _3.
              Clase_2A clase = Persistencia.Lista2A[i];
              // Outer guard for the whole copy. If anything fails, this group's pages are not
              // appended, a message is shown, and the loop continues with the next group.
              try
              {
                fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE", clase.TipoEstructura);
                fields.SetField("ALTURA DE LA ESTRUCTURA snm m", clase.AlturaEstructura);
                fields.SetField("PROVINCIA1", clase.Provincia);
                fields.SetField("CIUDAD/CANTON", clase.Canton);
                // Locality and node name are stored in one field, separated by a semicolon, as in
                // "Localidad;Nodo".
                fields.SetField("LOCALIDADCALLE y NoRow1", clase.Localidad + ";" + clase.NombreNodo);
                // Latitude built as degrees°minutes'seconds" followed by the stored hemisphere
                // letter. Values 0, 10, 30 and S give 0°10'30"S.
                fields.SetField("LATITUD", clase.GradoLatitud + "°" + clase.MinutoLatitud + "'" + clase.SegundoLatitud + "\"" + clase.UbicacionLatitud);
                // Longitude always ends in " W": the hemisphere is fixed here, not read from the
                // record.
                fields.SetField("LONGITUD", clase.GradoLongitud + "°" + clase.MinutoLongitud + "'" + clase.SegundoLongitud + "\" W");
                fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA", clase.RegistroEstructura);
                // Sequence number formatted with the invariant culture, so the digits do not
                // depend on regional settings.
                fields.SetField("ESTRUCTURA", nautomatico.ToString(CultureInfo.InvariantCulture));
                // Owner lookup has its own try. A failure here shows the legal-form message but
                // does not abort the copy.
                try
                {
                  // The owner name comes from the first legal-form record, whichever of the two
                  // forms has data.
                  if (Persistencia.Lista1B.Count != 0)
                  {
                    fields.SetField("PROPIETARIO DE LA ESTRUCTURA", Persistencia.Lista1B[0].NombreEmpresa);
                  }

                  // Runs after the 1B check, so when both lists have data, the 1A company name
                  // overwrites the 1B one in the field.
                  if (Persistencia.Lista1A.Count != 0)
                  {
                    fields.SetField("PROPIETARIO DE LA ESTRUCTURA", Persistencia.Lista1A[0].NombreEmpresa);
                  }
                }
                catch (Exception ex)
                {
                  Console.WriteLine("Exception: {0}", ex.ToString());
                  MessageBox.Show("Ingrese todo la información del Formulario Legal");
                }

                // Advances once per printed record, so numbering stays continuous into the next
                // block and the next copy.
                nautomatico++;

                //Segunda tabla
                if (Persistencia.Lista2A.Count > i + 1)
                {
                  // Second block is filled only when a record exists at i+1. Otherwise its fields
                  // stay blank on the flattened page.
                  clase = Persistencia.Lista2A[i + 1];
                  fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_2", clase.TipoEstructura);
                  fields.SetField("ALTURA DE LA ESTRUCTURA snm m_2", clase.AlturaEstructura);
                  fields.SetField("PROVINCIA_2", clase.Provincia);
                  // Field names differ between blocks in this template ("CIUDAD/CANTON", "CIUDAD
                  // CANTON_2", "CIUDAD_3"). Each must match the template exactly.
                  fields.SetField("CIUDAD  CANTON_2", clase.Canton);
                  fields.SetField("LOCALIDADCALLE_2", clase.Localidad + ";" + clase.NombreNodo);
                  fields.SetField("LATITUD_2", clase.GradoLatitud + "°" + clase.MinutoLatitud + "'" + clase.SegundoLatitud + "\"" + clase.UbicacionLatitud);
                  fields.SetField("LONGITUD_2", clase.GradoLongitud + "°" + clase.MinutoLongitud + "'" + clase.SegundoLongitud + "\" W");
                  fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_2", clase.RegistroEstructura);
                  // Number of the second record in the group. nautomatico has already been
                  // incremented past the first.
                  fields.SetField("ESTRUCTURA_2", nautomatico.ToString(CultureInfo.InvariantCulture));
                  try
                  {
                    // Same owner rule as the first block: the 1A name wins when both legal lists
                    // have data.
                    if (Persistencia.Lista1B.Count != 0)
                    {
                      fields.SetField("PROPIETARIO DE LA ESTRUCTURA_2", Persistencia.Lista1B[0].NombreEmpresa);
                    }

                    if (Persistencia.Lista1A.Count != 0)
                    {
                      fields.SetField("PROPIETARIO DE LA ESTRUCTURA_2", Persistencia.Lista1A[0].NombreEmpresa);
                    }
                  }
                  catch (Exception ex)
                  {
                    Console.WriteLine("Exception: {0}", ex.ToString());
                    MessageBox.Show("Ingrese todo la información del Formulario Legal");
                  }

                  nautomatico++;
                }

                //Tercera Tabla
                if (Persistencia.Lista2A.Count > i + 2)
                {
                  // Third block, filled only when the group has a third record. Record i+2 is the
                  // last index this pass can reach.
                  clase = Persistencia.Lista2A[i + 2];
                  fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_3", clase.TipoEstructura);
                  fields.SetField("ALTURA DE LA ESTRUCTURA snm m_3", clase.AlturaEstructura);
                  fields.SetField("PROVINCIA_3", clase.Provincia);
                  // Here the canton is written to a field named CIUDAD_3, the third block's name
                  // for the same column.
                  fields.SetField("CIUDAD_3", clase.Canton);
                  fields.SetField("LOCALIDADCALLE_3", clase.Localidad + ";" + clase.NombreNodo);
                  fields.SetField("LATITUD_3", clase.GradoLatitud + "°" + clase.MinutoLatitud + "'" + clase.SegundoLatitud + "\"" + clase.UbicacionLatitud);
                  fields.SetField("LONGITUD_3", clase.GradoLongitud + "°" + clase.MinutoLongitud + "'" + clase.SegundoLongitud + "\" W");
                  fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_3", clase.RegistroEstructura);
                  // Third sequence number of the group. After it, nautomatico points to the first
                  // record of the next copy.
                  fields.SetField("ESTRUCTURA_3", nautomatico.ToString(CultureInfo.InvariantCulture));
                  try
                  {
                    // Owner for the third block, resolved by the same two checks as the first two
                    // blocks.
                    if (Persistencia.Lista1B.Count != 0)
                    {
                      fields.SetField("PROPIETARIO DE LA ESTRUCTURA_3", Persistencia.Lista1B[0].NombreEmpresa);
                    }

                    if (Persistencia.Lista1A.Count != 0)
                    {
                      fields.SetField("PROPIETARIO DE LA ESTRUCTURA_3", Persistencia.Lista1A[0].NombreEmpresa);
                    }
                  }
                  catch (Exception ex)
                  {
                    Console.WriteLine("Exception: {0}", ex.ToString());
                    MessageBox.Show("Ingrese todo la información del Formulario Legal");
                  }

                  nautomatico++;
                }

                // Both form fields and free-text annotations are flattened, so the page carries no
                // interactive content into the merged file.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                // Keeps tempStream open after the stamper closes. Its bytes are then read back
                // with ToArray.
                stamper.Writer.CloseStream = false;
                // Writes the filled, flattened copy into tempStream.
                stamper.Close();
                // The template reader is released once its copy has been written.
                readerRead.Close();
                // Rereads the finished copy from a byte array, so PdfCopy imports flattened pages
                // rather than the live template.
                reader = new PdfReader(tempStream.ToArray());

                // PdfReader pages are numbered from 1. Every page of the copy is imported and
                // appended in order after the pages already copied.
                for (int j = 1; j <= reader.NumberOfPages; j++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, j));
                }
              }
              catch (Exception ex)
              {
                // Reached when filling a group fails. That group is missing from the output, and
                // the remaining groups are still processed.
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Ingrese todo la información del Formulario FO-DRE-01");
              }
            }

            // reader stays null only when the loop never reached the reread, for example when
            // every group failed.
            if (reader != null)
            {
              reader.Close();
            }

            // Releases the last buffer. Earlier buffers are simply replaced and left to the
            // garbage collector.
            tempStream.Dispose();

            // Completes the merged PDF. This must happen before PdfCopy is disposed and before the
            // file stream is closed.
            document.Close();
          }

          // Closes the output file after the using block has disposed PdfCopy.
          ms.Close();
        }
      }
      else
      {
        // No structure records exist, so no file is produced.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-01");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm3A.
    /// </summary>
    public void PdfForm3A()
    {
      // Antenna form. All Lista3A records are printed, six per template copy, numbered
      // continuously across copies.
      if (Persistencia.Lista3A.Count != 0)
      {
        // Suggested name Forma_Antenas_3A. Nothing runs unless the dialog returns true.
        var dlg = new SaveFileDialog() { FileName = "Forma_Antenas_3A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // Antenna number written to each block's ANTENA n field. It keeps counting across
          // copies.
          int nautomatico = 1;
          // The output file is created now and closed after the using block.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // The document must be open before the first page is added.
            document.Open();
            copy.SetLinearPageMode();

            // Keeps the last reread copy so it can be closed after the loop.
            PdfReader reader = null;
            MemoryStream tempStream = new MemoryStream();
            // Six records per copy. With 13 antennas, i takes the values 0, 6 and 12, giving three
            // copies, and the last holds only block 1 with antenna 13.
            for (int i = 0; i < Persistencia.Lista3A.Count; i += 6)
            {
              // A fresh buffer per template copy.
              tempStream = new MemoryStream();
              PdfReader readerRead;
              // Same ..\..\ rule for the template path as in the other methods.
              string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Antenas_3A.pdf";
              readerRead = new PdfReader(templatePath);
              // Every copy gets its own reader and stamper over the unfilled template.
              PdfStamper stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields = stamper.AcroFields;

              // set form 'semantics'
              var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
              // The fallback font is needed per copy, since each copy has its own field set.
              fields.AddSubstitutionFont(baseFont);
              // First record of the group fills the fields prefixed "ANTENA 1". There is no try in
              // this method, so any exception ends it; the using block still disposes PdfCopy.
              Clase_3A clase = Persistencia.Lista3A[i];

              // Field names are the block prefix ("ANTENA 1" to "ANTENA 6") followed directly by
              // the column title with no separator, for example "ANTENA 1MARCA".
              fields.SetField("ANTENA 1CODIGO DE ANTENA", clase.Codigo);
              fields.SetField("ANTENA 1MARCA", clase.Marca);
              fields.SetField("ANTENA 1MODELO", clase.Modelo);
              fields.SetField("ANTENA 1RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
              fields.SetField("ANTENA 1TIPO", clase.Tipo);
              fields.SetField("ANTENA 1IMPEDANCIA ohmios", clase.Impedancia);
              fields.SetField("ANTENA 1POLARIZACION", clase.Polarizacion);
              fields.SetField("ANTENA 1GANANCIA dBd", clase.Ganancia);
              fields.SetField("ANTENA 1DIÁMETRO m", clase.Diametro);
              fields.SetField("ANTENA 1AZIMUT DE RADIACION MAXIMA", clase.Azimut);
              fields.SetField("ANTENA 1ANGULO DE ELEVACION", clase.Angulo);
              fields.SetField("ANTENA 1ALTURA BASEANTENA m", clase.Altura);
              // The bare "ANTENA n" field holds the running number, not a record property.
              fields.SetField("ANTENA 1", nautomatico.ToString(CultureInfo.InvariantCulture));
              nautomatico++;

              //Segunda tabla
              if (Persistencia.Lista3A.Count > i + 1)
              {
                // Block 2 is filled only when the list has a record at i+1. Otherwise the block
                // remains blank.
                clase = Persistencia.Lista3A[i + 1];
                fields.SetField("ANTENA 2CODIGO DE ANTENA", clase.Codigo);
                fields.SetField("ANTENA 2MARCA", clase.Marca);
                fields.SetField("ANTENA 2MODELO", clase.Modelo);
                fields.SetField("ANTENA 2RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
                fields.SetField("ANTENA 2TIPO", clase.Tipo);
                fields.SetField("ANTENA 2IMPEDANCIA ohmios", clase.Impedancia);
                fields.SetField("ANTENA 2POLARIZACION", clase.Polarizacion);
                fields.SetField("ANTENA 2GANANCIA dBd", clase.Ganancia);
                fields.SetField("ANTENA 2DIÁMETRO m", clase.Diametro);
                fields.SetField("ANTENA 2AZIMUT DE RADIACION MAXIMA", clase.Azimut);
                fields.SetField("ANTENA 2ANGULO DE ELEVACION", clase.Angulo);
                fields.SetField("ANTENA 2ALTURA BASEANTENA m", clase.Altura);
                // With 13 antennas, the first copy's block 2 reads 2 and the second copy's block 2
                // reads 8.
                fields.SetField("ANTENA 2", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Tercera Tabla
              if (Persistencia.Lista3A.Count > i + 2)
              {
                // Block 3 uses the record at i+2, under the same existence check.
                clase = Persistencia.Lista3A[i + 2];
                fields.SetField("ANTENA 3CODIGO DE ANTENA", clase.Codigo);
                fields.SetField("ANTENA 3MARCA", clase.Marca);
                fields.SetField("ANTENA 3MODELO", clase.Modelo);
                fields.SetField("ANTENA 3RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
                fields.SetField("ANTENA 3TIPO", clase.Tipo);
                fields.SetField("ANTENA 3IMPEDANCIA ohmios", clase.Impedancia);
                fields.SetField("ANTENA 3POLARIZACION", clase.Polarizacion);
                fields.SetField("ANTENA 3GANANCIA dBd", clase.Ganancia);
                fields.SetField("ANTENA 3DIÁMETRO m", clase.Diametro);
                fields.SetField("ANTENA 3AZIMUT DE RADIACION MAXIMA", clase.Azimut);
                fields.SetField("ANTENA 3ANGULO DE ELEVACION", clase.Angulo);
                fields.SetField("ANTENA 3ALTURA BASEANTENA m", clase.Altura);
                fields.SetField("ANTENA 3", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //cuarta tabla
              if (Persistencia.Lista3A.Count > i + 3)
              {
                // Block 4 uses the record at i+3.
                clase = Persistencia.Lista3A[i + 3];
                fields.SetField("ANTENA 4CODIGO DE ANTENA", clase.Codigo);
                fields.SetField("ANTENA 4MARCA", clase.Marca);
                fields.SetField("ANTENA 4MODELO", clase.Modelo);
                fields.SetField("ANTENA 4RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
                fields.SetField("ANTENA 4TIPO", clase.Tipo);
                fields.SetField("ANTENA 4IMPEDANCIA ohmios", clase.Impedancia);
                fields.SetField("ANTENA 4POLARIZACION", clase.Polarizacion);
                fields.SetField("ANTENA 4GANANCIA dBd", clase.Ganancia);
                fields.SetField("ANTENA 4DIÁMETRO m", clase.Diametro);
                fields.SetField("ANTENA 4AZIMUT DE RADIACION MAXIMA", clase.Azimut);
                fields.SetField("ANTENA 4ANGULO DE ELEVACION", clase.Angulo);
                fields.SetField("ANTENA 4ALTURA BASEANTENA m", clase.Altura);
                fields.SetField("ANTENA 4", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Quinta tabla
              if (Persistencia.Lista3A.Count > i + 4)
              {
                // Block 5 uses the record at i+4.
                clase = Persistencia.Lista3A[i + 4];
                fields.SetField("ANTENA 5CODIGO DE ANTENA", clase.Codigo);
                fields.SetField("ANTENA 5MARCA", clase.Marca);
                fields.SetField("ANTENA 5MODELO", clase.Modelo);
                fields.SetField("ANTENA 5RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
                fields.SetField("ANTENA 5TIPO", clase.Tipo);
                fields.SetField("ANTENA 5IMPEDANCIA ohmios", clase.Impedancia);
                fields.SetField("ANTENA 5POLARIZACION", clase.Polarizacion);
                fields.SetField("ANTENA 5GANANCIA dBd", clase.Ganancia);
                fields.SetField("ANTENA 5DIÁMETRO m", clase.Diametro);
                fields.SetField("ANTENA 5AZIMUT DE RADIACION MAXIMA", clase.Azimut);
                fields.SetField("ANTENA 5ANGULO DE ELEVACION", clase.Angulo);
                fields.SetField("ANTENA 5ALTURA BASEANTENA m", clase.Altura);
                fields.SetField("ANTENA 5", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Sexta Tabla
              if (Persistencia.Lista3A.Count > i + 5)
              {
                // Block 6 uses the record at i+5, the last slot of a copy. The next loop pass
                // starts at i+6.
                clase = Persistencia.Lista3A[i + 5];
                fields.SetField("ANTENA 6CODIGO DE ANTENA", clase.Codigo);
                fields.SetField("ANTENA 6MARCA", clase.Marca);
                fields.SetField("ANTENA 6MODELO", clase.Modelo);
                fields.SetField("ANTENA 6RANGO DE FRECUENCIAS MHz", clase.RangoFrecuencias);
                fields.SetField("ANTENA 6TIPO", clase.Tipo);
                fields.SetField("ANTENA 6IMPEDANCIA ohmios", clase.Impedancia);
                fields.SetField("ANTENA 6POLARIZACION", clase.Polarizacion);
                fields.SetField("ANTENA 6GANANCIA dBd", clase.Ganancia);
                fields.SetField("ANTENA 6DIÁMETRO m", clase.Diametro);
                fields.SetField("ANTENA 6AZIMUT DE RADIACION MAXIMA", clase.Azimut);
                fields.SetField("ANTENA 6ANGULO DE ELEVACION", clase.Angulo);
                fields.SetField("ANTENA 6ALTURA BASEANTENA m", clase.Altura);
                fields.SetField("ANTENA 6", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              // The copy is flattened so its identically named fields do not collide with other
              // copies in the merged output.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              // The buffer stays open after Close so its bytes can be taken with ToArray.
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // The reread happens from the in-memory copy, not from the template on disk.
              reader = new PdfReader(tempStream.ToArray());

              // All pages of the filled copy are appended after those already in the output.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Closes only the last reader. It is null only if no copy was reread.
            if (reader != null)
            {
              reader.Close();
            }

            tempStream.Dispose();
            // Finishes the merged document while PdfCopy is still alive inside the using block.
            document.Close();
          }

          // Releases the output file handle.
          ms.Close();
        }
      }
      else
      {
        // No antenna records exist, so no file is written.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-02");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm4A.
    /// </summary>
    public void PdfForm4A()
    {
      // Equipment form. All Lista4A records go into a single template copy written directly to the
      // chosen file, one numbered row per record.
      if (Persistencia.Lista4A.Count != 0)
      {
        // Template path computed before the dialog, with the same ..\..\ rule.
        string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Equipamiento_4A.pdf";
        // Dialog configured with separate property assignments. The effect is the same as the
        // initializers used in the other methods.
        var dlg = new SaveFileDialog();
        dlg.FileName = "Forma_Equipamiento_4A";
        dlg.DefaultExt = ".pdf";
        dlg.Filter = "Text documents (.pdf)|*.pdf";

        // Row suffix for the field names. It starts at 1 and equals i + 1 inside the loop.
        int nautomatico = 1;
        // Nothing is created unless the user confirms the dialog.
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          string paginaRellenar = dlg.FileName;
          // The output file is created or truncated here, and the stamper writes straight into it.
          var stamper = new PdfStamper(new PdfReader(templatePath), new FileStream(paginaRellenar, FileMode.Create));
          AcroFields fields = stamper.AcroFields;

          // set form 'semantics'
          var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
          // Fallback font so accented characters in the equipment values can be shown.
          fields.AddSubstitutionFont(baseFont);
          // One row per record, with no paging. The number of rows is limited to the numbered
          // fields that exist in the template. SetField reports an unknown field name by returning
          // false, and the result is ignored here.
          for (int i = 0; i < Persistencia.Lista4A.Count; i++)
          {
            // Record i fills the fields ending in _(i+1).
            Clase_4A clase = Persistencia.Lista4A[i];

            // The record at index 0 writes "TIPO DE ESTACION_1", and index 2 writes "TIPO DE
            // ESTACION_3".
            fields.SetField("TIPO DE ESTACION_" + nautomatico, clase.Tipo);
            fields.SetField("CODIGO DEL EQUIPO_" + nautomatico, clase.Codigo);
            fields.SetField("MARCA_" + nautomatico, clase.Marca);
            fields.SetField("MODELO_" + nautomatico, clase.Modelo);
            fields.SetField("ANCHURA DE BANDA kHz o MHz_" + nautomatico, clase.AnchodeBanda);
            fields.SetField("SEPARACION ENTRE Tx Y Rx MHz_" + nautomatico, clase.Separaciontxrx);
            // Field names such as "TTIPO DE MODULACION_" are the template's names and must be kept
            // letter for letter.
            fields.SetField("TTIPO DE MODULACION_" + nautomatico, clase.Modulacion);
            fields.SetField("VELOCIDAD DE TRANSMISION Kbps_" + nautomatico, clase.Velocidadtx);
            fields.SetField("POTENCIA DE SALIDA Watts_" + nautomatico, clase.Potencia);
            fields.SetField("RANGO DE OPERACION MHz_" + nautomatico, clase.RangoOpeeracion);
            fields.SetField("SENSIBILIDAD mV o dBm_" + nautomatico, clase.Sencibilidad);
            fields.SetField("MAXIMA DESVIACION DE FRECUENCIA kHz_" + nautomatico, clase.MaximaDesviacionF);
            // Moves the suffix to the next row's fields.
            nautomatico++;
          }

          // Fields become static content before the file is written.
          stamper.FormFlattening = true;
          // Writes the document and closes the FileStream. There is no try here, so a failure
          // propagates to the caller.
          stamper.Close();
        }
      }
      else
      {
        // No equipment records exist, so no file is produced.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-04");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm5A.
    /// </summary>
    public void PdfForm5A()
    {
      // Circuit form. Each element of Circuitos5A produces one template copy, with a header from
      // its first Clase_5A and four station tables from its own lists.
      if (Persistencia.Circuitos5A.Count != 0)
      {
        var dlg = new SaveFileDialog() { FileName = " Forma_FMT_5A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // The output file stays open until after PdfCopy is disposed.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // The document is opened before any page is imported.
            document.Open();
            copy.SetLinearPageMode();

            // Last reread copy, closed after the loop if one exists.
            PdfReader reader = null;
            MemoryStream tempStream = new MemoryStream();

            // One copy per circuit, in list order, with no grouping.
            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
            {
              tempStream = new MemoryStream();
              PdfReader readerRead;
              // Template Forma_ServiciosFMT_5A.pdf, resolved with the same directory rule as the
              // other templates.
              string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_ServiciosFMT_5A.pdf";
              readerRead = new PdfReader(templatePath);
              // A new reader and stamper per circuit, writing into that circuit's buffer.
              PdfStamper stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields = stamper.AcroFields;

              // set form 'semantics'
              var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
              // Per-copy fallback font registration.
              fields.AddSubstitutionFont(baseFont);
              // The header data comes from element 0 of the circuit's Lista5A. A circuit with an
              // empty Lista5A throws here, and this method has no catch.
              Clase_5A clase = Persistencia.Circuitos5A[i].Lista5A[0];

              // Stays 0 when ModoOperacion matches none of the three modes, and the form then
              // shows 0 stations.
              int totalEstaciones = 0;
              // Mode code written to MODODEOPERACION. It stays empty for an unrecognised mode.
              string elegimosModoOperacion = string.Empty;
              // Símplex counts portable, mobile and fixed stations but not repeaters.
              if (clase.ModoOperacion == "Símplex")
              {
                elegimosModoOperacion = "SIM";
                // With 4 portables, 2 mobiles and 1 fixed station, Símplex gives 7. int.Parse
                // throws FormatException on an empty or non-numeric count, and it parses with the
                // current culture.
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas);
              }

              // Semidúplex adds the repeater count as well. With the same counts plus 1 repeater,
              // the total is 8.
              if (clase.ModoOperacion == "Semidúplex")
              {
                elegimosModoOperacion = "SEM";
                // Each count is parsed separately, so one bad value stops the whole circuit.
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas) + int.Parse(clase.NRepetidoras);
              }

              // The text must be exactly "Fullduplex", without an accent or hyphen. The total is
              // computed like Semidúplex, including repeaters.
              if (clase.ModoOperacion == "Fullduplex")
              {
                elegimosModoOperacion = "FULL";
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas) + int.Parse(clase.NRepetidoras);
              }

              // N de Circuito
              fields.SetField("No CIRCUITO", clase.NCircuito);
              fields.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
              fields.SetField("RANGO EN LA BANDA REQUERIDA", clase.BandaTX);
              fields.SetField("NFRECUENCIASPORCIRCUITO", clase.BandaRx);
              fields.SetField("PROVINCIAS", clase.Provincia);
              fields.SetField("CIUDADES", clase.Ciudad);
              fields.SetField("MODODEOPERACION", elegimosModoOperacion);
              fields.SetField("6 POTENCIA DE SALIDA Watts", clase.PotenciaSalida);
              fields.SetField("8 CLASE DE EMISIÓN", clase.ClaseEmision);
              fields.SetField("No DE ESTACIONES REPETIDORAS", clase.NRepetidoras);
              fields.SetField("No DE ESTACIONES FIJAS", clase.NFijas);
              fields.SetField("No DE ESTACIONES MOVILES", clase.NMoviles);
              fields.SetField("No DE ESTACIONES PORTATILES", clase.NPortatiles);
              // The computed total is written as invariant-culture digits, separately from the
              // four counts the user entered.
              fields.SetField("No TOTAL DE ESTACIONES", totalEstaciones.ToString(CultureInfo.InvariantCulture));

              // Tabla Repetidoras
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaRepetidoras5A.Count; j++)
              {
                // Repeater rows are indexed from 0. The first repeater fills "INDICATIVO, Row 0",
                // the second "INDICATIVO, Row 1", and so on.
                Repetidoras_5A clase5ARepetidoras = Persistencia.Circuitos5A[i].ListaRepetidoras5A[j];
                fields.SetField("INDICATIVO, Row " + j, clase5ARepetidoras.IndicativoRepetidora);
                fields.SetField("AC A,M,I,E, Row " + j, clase5ARepetidoras.AcRepetidora);
                fields.SetField("ESTRUCTURA ASOCIADA, Row " + j, clase5ARepetidoras.EstructuraAsociadaRepetidora);
                // Each repeater has two antenna fields. The first uses "ANTENA S ASOCIADAS, Row
                // j".
                fields.SetField("ANTENA S ASOCIADAS, Row " + j, clase5ARepetidoras.AntenaAsociadaRepetidora1);
                // The second antenna field inserts "1_" before the index, so repeater 0 writes to
                // "ANTENA S ASOCIADAS, Row 1_0".
                fields.SetField("ANTENA S ASOCIADAS, Row 1_" + j, clase5ARepetidoras.AntenaAsociadaRepetidora2);
                fields.SetField("ALTURA EFECTIVA DE ANTENA m, Row " + j, clase5ARepetidoras.AlturaAntenaRepetidora);
                fields.SetField("EQUIPO UTILIZADO, Row " + j, clase5ARepetidoras.EquipoUtilizadoRepetidora);
              }

              // Tabla Fijas
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaFijas5A.Count; j++)
              {
                // Fixed-station rows use the suffix "Fijas j", also counted from 0.
                Fijas_5A clase5AFijas = Persistencia.Circuitos5A[i].ListaFijas5A[j];
                fields.SetField("INDICATIVO, Fijas " + j, clase5AFijas.IndicativoFija);
                fields.SetField("AC A,M,I,E, Fijas " + j, clase5AFijas.AcFija);
                fields.SetField("ESTRUCTURA ASOCIADA, Fijas " + j, clase5AFijas.EstructuraAsociadaFija);
                fields.SetField("ANTENA S ASOCIADAS, Fijas " + j, clase5AFijas.AntenaAsociadaFija1);
                // The second antenna of a fixed station uses a separate field name ending in
                // "ASOCIADAS2".
                fields.SetField("ANTENA S ASOCIADAS2, Fijas " + j, clase5AFijas.AntenaAsociadaFija2);
                fields.SetField("EQUIPO UTILIZADO, Fijas " + j, clase5AFijas.EquipoUtilizadoFija);
              }

              // Tabla Moviles
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaMoviles5A.Count; j++)
              {
                // Mobile rows carry only the call sign, the AC value and the equipment used.
                Moviles_5A clase5AMoviles = Persistencia.Circuitos5A[i].ListaMoviles5A[j];
                fields.SetField("INDICATIVO, Moviles " + j, clase5AMoviles.IndicativoMovil);
                fields.SetField("AC A,M,I,E, Moviles " + j, clase5AMoviles.AcMovil);
                fields.SetField("EQUIPO UTILIZADO, Moviles " + j, clase5AMoviles.EquipoUtilizadoMovil);
              }

              // Tabla Portatiles
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaPortatiles5A.Count; j++)
              {
                // Portable rows use the same three columns as mobiles, under "Portatiles j".
                Portatiles_5A clase5APortatiles = Persistencia.Circuitos5A[i].ListaPortatiles5A[j];
                fields.SetField("INDICATIVO, Portatiles " + j, clase5APortatiles.IndicativoPortatil);
                fields.SetField("AC A,M,I,E, Portatiles " + j, clase5APortatiles.AcPortatil);
                fields.SetField("EQUIPO UTILIZADO, Portatiles " + j, clase5APortatiles.EquipoUtilizadoPortatil);
              }

              // Fields and free-text annotations are flattened before the copy joins the merged
              // file.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              // The MemoryStream stays open after Close so ToArray can read it.
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // The reread of the filled circuit copy is the source of the pages imported below.
              reader = new PdfReader(tempStream.ToArray());

              // The copy's pages are appended in order. PdfReader page numbers start at 1.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Closes the last reader, if any copy was produced.
            if (reader != null)
            {
              reader.Close();
            }

            tempStream.Dispose();
            // Finishes the merged PDF inside the using block.
            document.Close();
          }

          // Closes the output file after PdfCopy is disposed.
          ms.Close();
        }
      }
      else
      {
        // No circuits exist, so no file is written.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-05");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm9A.
    /// </summary>
    public void PdfForm9A()
    {
      // Link form. Each Clase_9A record gets one template copy describing a link with two end
      // stations.
      if (Persistencia.Lista9A.Count != 0)
      {
        var dlg = new SaveFileDialog() { FileName = " Forma_Banda_Ancha_9A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // The chosen file is opened for writing and closed after the using block.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // The document must be open before pages are added.
            document.Open();
            copy.SetLinearPageMode();

            // Last reader over a filled copy, closed after the loop.
            PdfReader reader = null;
            MemoryStream tempStream = new MemoryStream();

            // One copy per record, in list order.
            for (int i = 0; i < Persistencia.Lista9A.Count; i++)
            {
              tempStream = new MemoryStream();
              PdfReader readerRead;
              // Template Forma_Banda_Ancha_9A.pdf with the usual ..\..\ rule.
              string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9A.pdf";
              readerRead = new PdfReader(templatePath);
              // A fresh reader and stamper per link, writing to that link's buffer.
              PdfStamper stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields = stamper.AcroFields;

              // set form 'semantics'
              var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
              fields.AddSubstitutionFont(baseFont);
              // The record supplies both the link data and its two end stations.
              Clase_9A clase = Persistencia.Lista9A[i];
              // Operation code. It stays empty when TipoOperacion matches none of the five names.
              string elegirTipoOperacion = string.Empty;
              // Mapping: Secuencia Directa→D, TDMA→T, FHSS→F, HIBRIDO→H, OFDM→O. The comparison is
              // exact, so "Hibrido" or "tdma" produce an empty code.
              if (clase.TipoOperacion == "Secuencia Directa")
              {
                elegirTipoOperacion = "D";
              }

              if (clase.TipoOperacion == "TDMA")
              {
                elegirTipoOperacion = "T";
              }

              if (clase.TipoOperacion == "FHSS")
              {
                elegirTipoOperacion = "F";
              }

              if (clase.TipoOperacion == "HIBRIDO")
              {
                elegirTipoOperacion = "H";
              }

              if (clase.TipoOperacion == "OFDM")
              {
                elegirTipoOperacion = "O";
              }

              // Link number, band and distance are copied as stored strings, without parsing.
              fields.SetField("No ENLACE", clase.NEnlace);
              fields.SetField("BANDA DE FRECUENCIAS MHz", clase.BandaFrecuencia);
              fields.SetField("TIPO DE OPERACION", elegirTipoOperacion);
              fields.SetField("DISTANCIA DEL ENLACE Km", clase.NDistanciaEnlace);
              // Row 1 holds the first end of the link, from the properties ending in 1.
              fields.SetField("INDICATIVORow1", clase.Indicativo1);
              fields.SetField("AC AMIERow1", clase.Ac1);
              fields.SetField("ESTRUCTURA ASOCIADARow1", clase.EstructuraAsociada1);
              fields.SetField("ANTENAS ASOCIADASRow1", clase.AntenaAsociada1);
              fields.SetField("POTENCIA DE OPERACION mWRow1", clase.MaxPotenciaSalida1);
              fields.SetField("EQUIPO UTILIZADORow1", clase.EquipoUtilizado1);
              // Row 2 holds the other end, from the properties ending in 2.
              fields.SetField("INDICATIVORow2", clase.Indicativo2);
              fields.SetField("AC AMIERow2", clase.Ac2);
              fields.SetField("ESTRUCTURA ASOCIADARow2", clase.EstructuraAsociada2);
              fields.SetField("ANTENAS ASOCIADASRow2", clase.AntenaAsociada2);
              fields.SetField("POTENCIA DE OPERACION mWRow2", clase.MaxPotenciaSalida2);
              fields.SetField("EQUIPO UTILIZADORow2", clase.EquipoUtilizado2);

              // The copy is flattened so it joins the merged file as plain pages.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Rereads the filled link copy from memory for importing.
              reader = new PdfReader(tempStream.ToArray());

              // Appends every page of this link's copy after the previous ones.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Closes the reader of the final copy, if one was made.
            if (reader != null)
            {
              reader.Close();
            }

            tempStream.Dispose();
            // Completes the merged document before PdfCopy is disposed.
            document.Close();
          }

          // Releases the output file.
          ms.Close();
        }
      }
      else
      {
        // No link records exist, so nothing is written.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-10");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm9B.
    /// </summary>
    public void PdfForm9B()
    {
      // System form. Each element of Circuito9B becomes one to three pages, depending on how many
      // fixed stations it lists.
      if (Persistencia.Circuito9B.Count != 0)
      {
        var dlg = new SaveFileDialog() { FileName = "Forma_Banda_Ancha_9B", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // The output file is opened for the merged document and closed inside the using block,
          // after document.Close.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // The document is opened before the first AddPage.
            document.Open();
            copy.SetLinearPageMode();
            // Reader over the latest filled copy. Every branch overwrites it.
            PdfReader reader = null;
            // Row counter for fixed-station fields. It is reset to 1 at the start of each template
            // copy, so every page numbers its rows from 1.
            int automatico = 1;
            MemoryStream tempStream = new MemoryStream();
            // One pass per system, in list order.
            for (int j = 0; j < Persistencia.Circuito9B.Count; j++)
            {
              // A fresh buffer for this system's first template copy.
              tempStream = new MemoryStream();
              // The fixed-station count picks the layout. Below 13 uses the single 9B template. 13
              // to 31 uses 9B_2. 32 to 77 uses 9B_2 for the first 32 and one 9B_3 copy for the
              // rest. 78 to 112 uses 9B_2 plus two 9B_3 copies. More than 112 matches no branch,
              // so that system adds no pages.
              int numeroFijas = Persistencia.Circuito9B[j].ListaEstacionesFijas9B.Count;
              // 0 to 12 fixed stations fit on the 9B template, including the case of none, which
              // prints only the header.
              if (numeroFijas < 13)
              {
                PdfReader readerRead;
                // Template Forma_Banda_Ancha_9B.pdf, holding the header plus up to 12 station
                // rows.
                string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B.pdf";
                readerRead = new PdfReader(templatePath);
                PdfStamper stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields = stamper.AcroFields;

                // set form 'semantics'
                var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
                // Fallback font for accented text in this copy.
                fields.AddSubstitutionFont(baseFont);
                // The header and central-station data come from element 0 of the system's Lista9B.
                Clase_9B clase = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Same five-way operation-code mapping as the 9A form. Unknown text leaves the
                // code empty.
                if (clase.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields.SetField("No SISTEMARow1", clase.NSistema);
                // The printed count is the stored NEstacionesPorSistema plus one, so "5" prints as
                // "6". int.Parse throws on empty or non-numeric text, and nothing catches it here.
                fields.SetField("No ESTACIONES POR SISTEMARow1", (int.Parse(clase.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
                fields.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                // The central station fills the unnumbered fields (INDICATIVO, AC AMIE, and so
                // on), separate from the numbered fixed-station rows.
                fields.SetField("INDICATIVO", clase.Indicativo1);
                fields.SetField("AC AMIE", clase.Ac1);
                fields.SetField("ESTRUCTURA ASOCIADA", clase.EstructuraAsociada1);
                fields.SetField("ANTENA ASOCIADA", clase.AntenaAsociada1);
                fields.SetField("POTENCIA DE OPERACION", clase.MaxPotenciaSalida1);
                fields.SetField("EQUIPO UTILIZADO", clase.EquipoUtilizado1);
                // Rows restart at 1 for this copy.
                automatico = 1;
                // Fixed station i fills row i + 1. With 5 stations, the rows used are Row1 to
                // Row5.
                for (int i = 0; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  // Row fields end with the number and no separator, for example "INDICATIVORow3".
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  // Field name with two spaces after CENTRAL, kept as the template defines it.
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                // The filled copy is flattened before being merged.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                // Keeps tempStream open after Close so its bytes can be read with ToArray.
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // The flattened copy is reread from memory.
                reader = new PdfReader(tempStream.ToArray());

                // The single-page layout's pages are appended to the output.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas >= 13 && numeroFijas < 32)
              {
                // 13 to 31 stations: the 9B_2 template, whose 32 rows hold every station on one
                // page.
                automatico = 1;
                // Fresh buffer for this copy. The one created at the top of the pass is replaced
                // without being used.
                tempStream = new MemoryStream();

                // pagina 1 
                PdfReader readerRead;
                // 9B_2 is the larger first-page template, reused by the two branches that follow.
                string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf";
                readerRead = new PdfReader(templatePath);
                // Stamper over the 9B_2 template, writing into the buffer just created.
                PdfStamper stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields = stamper.AcroFields;

                // set form 'semantics'
                BaseFont.CreateFont("Helvetica", "Cp1252", true);

                // Iterates the stations in list order. The header fields are rewritten with the
                // same values on every pass. Only the row fields change, and the row number
                // advances with automatico.
                foreach (ClaseEstacionesFijas_9B clase2 in Persistencia.Circuito9B[j].ListaEstacionesFijas9B)
                {
                  // Always element 0 of Lista9B, re-read on each pass.
                  Clase_9B clase = Persistencia.Circuito9B[j].Lista9B[0];
                  string elegirTipoOperacion = string.Empty;
                  // The operation code is recomputed per station from the same header record, so
                  // the result does not change between passes.
                  if (clase.TipoOperacion == "Secuencia Directa")
                  {
                    elegirTipoOperacion = "D";
                  }

                  if (clase.TipoOperacion == "TDMA")
                  {
                    elegirTipoOperacion = "T";
                  }

                  if (clase.TipoOperacion == "FHSS")
                  {
                    elegirTipoOperacion = "F";
                  }

                  if (clase.TipoOperacion == "HIBRIDO")
                  {
                    elegirTipoOperacion = "H";
                  }

                  if (clase.TipoOperacion == "OFDM")
                  {
                    elegirTipoOperacion = "O";
                  }

                  fields.SetField("No SISTEMARow1", clase.NSistema);
                  // On the 9B_2 template the station-count field is "No ESTACIONES POR SISTEMA",
                  // without the Row1 suffix used on the 9B template.
                  fields.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                  fields.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
                  fields.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                  fields.SetField("INDICATIVO", clase.Indicativo1);
                  fields.SetField("AC AMIE", clase.Ac1);
                  fields.SetField("ESTRUCTURA ASOCIADA", clase.EstructuraAsociada1);
                  fields.SetField("ANTENA ASOCIADA", clase.AntenaAsociada1);
                  fields.SetField("POTENCIA DE OPERACION", clase.MaxPotenciaSalida1);
                  fields.SetField("EQUIPO UTILIZADO", clase.EquipoUtilizado1);
                  // Station number automatico goes to Row1, Row2, and so on, up to at most Row31
                  // in this branch.
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                // Flattening freezes this page's values before the merge.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                // Writes the copy into the buffer, which stays open because CloseStream was set to
                // false.
                stamper.Close();
                readerRead.Close();
                // Reread of the filled 9B_2 copy.
                reader = new PdfReader(tempStream.ToArray());

                // Appends the page or pages of this system.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas >= 32 && numeroFijas <= 77)
              {
                // 32 to 77 stations: the first 32 go on a 9B_2 page and the remainder on one 9B_3
                // page.
                automatico = 1;
                tempStream = new MemoryStream();

                // pagina 1 
                PdfReader readerRead;
                // First page of this layout uses 9B_2, like the branch above.
                string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf";
                readerRead = new PdfReader(templatePath);
                PdfStamper stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields = stamper.AcroFields;

                // set form 'semantics'
                var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
                // Header from element 0 of Lista9B, written only on the first page.
                Clase_9B clase = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Operation code derived once for this system's header.
                if (clase.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields.SetField("No SISTEMARow1", clase.NSistema);
                // Station count plus one, written to the 9B_2 field name without the Row suffix.
                fields.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
                fields.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields.SetField("INDICATIVO", clase.Indicativo1);
                fields.SetField("AC AMIE", clase.Ac1);
                fields.SetField("ESTRUCTURA ASOCIADA", clase.EstructuraAsociada1);
                fields.SetField("ANTENA ASOCIADA", clase.AntenaAsociada1);
                fields.SetField("POTENCIA DE OPERACION", clase.MaxPotenciaSalida1);
                fields.SetField("EQUIPO UTILIZADO", clase.EquipoUtilizado1);
                // Exactly 32 stations fill Row1 to Row32 of the first page. The branch bounds
                // guarantee at least 32 elements, so indices 0 to 31 exist.
                for (int i = 0; i < 32; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                // Closes the first-page copy into its buffer.
                stamper.Close();
                readerRead.Close();
                // First page reread and appended before the continuation page is built.
                reader = new PdfReader(tempStream.ToArray());

                // The first page is imported before the second, so the pages keep the order of the
                // station list.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 2
                tempStream = new MemoryStream();
                // Continuation template 9B_3. It carries only station rows, so no header fields
                // are set on it.
                templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf";
                // New reader over the continuation template. The earlier reader has already been
                // closed.
                readerRead = new PdfReader(templatePath);
                // A new stamper is required because each PdfStamper works on a single reader and
                // output.
                stamper = new PdfStamper(readerRead, tempStream);

                fields = stamper.AcroFields;
                // Substitution font for the continuation page.
                fields.AddSubstitutionFont(baseFont);
                // Rows on the continuation page start again at 1.
                automatico = 1;
                // Stations 33 onward (index 32 and up). With 50 stations, indices 32 to 49 fill
                // Row1 to Row18.
                for (int i = 32; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                // The continuation page is flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                // Writes the continuation copy into the new buffer.
                stamper.Close();
                readerRead.Close();
                // Continuation page reread for import.
                reader = new PdfReader(tempStream.ToArray());

                // The continuation pages are added after the first page of the same system.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas > 77 && numeroFijas <= 112)
              {
                // 78 to 112 stations: three pages. The first holds 32 stations, the second 45 and
                // the third the rest, up to 35.
                automatico = 1;
                tempStream = new MemoryStream();

                // pagina 1 
                PdfReader readerRead;
                // First page on the 9B_2 template.
                string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf";
                readerRead = new PdfReader(templatePath);
                PdfStamper stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields = stamper.AcroFields;

                // set form 'semantics'

                var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
                // Header from element 0 of Lista9B.
                Clase_9B clase = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Operation code mapping for this system's header.
                if (clase.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields.SetField("No SISTEMARow1", clase.NSistema);
                // Station count plus one, as in the other branches.
                fields.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
                fields.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields.SetField("INDICATIVO", clase.Indicativo1);
                fields.SetField("AC AMIE", clase.Ac1);
                fields.SetField("ESTRUCTURA ASOCIADA", clase.EstructuraAsociada1);
                fields.SetField("ANTENA ASOCIADA", clase.AntenaAsociada1);
                fields.SetField("POTENCIA DE OPERACION", clase.MaxPotenciaSalida1);
                fields.SetField("EQUIPO UTILIZADO", clase.EquipoUtilizado1);
                // First 32 stations, indices 0 to 31, into Row1 to Row32.
                for (int i = 0; i < 32; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // First page reread for import.
                reader = new PdfReader(tempStream.ToArray());

                // Appends the first page before building the second.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 2
                tempStream = new MemoryStream();
                // Second page on the 9B_3 continuation template.
                templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf";
                readerRead = new PdfReader(templatePath);
                stamper = new PdfStamper(readerRead, tempStream);

                fields = stamper.AcroFields;
                // Font registration for the second page's fields.
                fields.AddSubstitutionFont(baseFont);
                // Row counter restarted for the second page.
                automatico = 1;
                // Indices 32 to 76, a fixed 45 stations, fill Row1 to Row45. The branch guarantees
                // at least 78 elements.
                for (int i = 32; i < 77; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Second page reread for import.
                reader = new PdfReader(tempStream.ToArray());

                // Second page appended after the first.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 3
                tempStream = new MemoryStream();
                // Third page uses 9B_3 again, with a fresh reader.
                templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf";
                readerRead = new PdfReader(templatePath);
                stamper = new PdfStamper(readerRead, tempStream);

                fields = stamper.AcroFields;
                // Font registration for the third page's fields.
                fields.AddSubstitutionFont(baseFont);
                // Rows restart at 1 on the third page.
                automatico = 1;
                // Indices 77 onward. With 100 stations, indices 77 to 99 fill Row1 to Row23,
                // giving pages of 32, 45 and 23 rows.
                for (int i = 77; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields.SetField("INDICATIVORow" + automatico, clase2.Indicativo2);
                  fields.SetField("AC AMIERow" + automatico, clase2.Ac2);
                  fields.SetField("ESTRUCTURA ASOCIADARow" + automatico, clase2.EstructuraAsociada2);
                  fields.SetField("ANTENA ASOCIADARow" + automatico, clase2.AntenaAsociada2);
                  fields.SetField("POTENCIA DE OPERACION mWRow" + automatico, clase2.MaxPotenciaSalida2);
                  fields.SetField("EQUIPO UTILIZADORow" + automatico, clase2.EquipoUtilizado2);
                  fields.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + automatico, clase2.DistanciaCentralFija);
                  automatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Third page reread for import.
                reader = new PdfReader(tempStream.ToArray());

                // Third page appended, completing this system's pages.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
            }

            // Releases the last buffer.
            tempStream.Dispose();
            // Completes the merged document.
            document.Close();
            // Closes the output file here, inside the using block, after the document is closed.
            ms.Close();
          }
        }
      }
      else
      {
        // No systems exist, so no file is written.
        MessageBox.Show("Ingrese Información en el Formulario FO-DRE-11");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfForm15A.
    /// </summary>
    public void PdfForm15A()
    {
      // Exposure form. One template copy per Clase15A record, each headed with the company data of
      // the legal form.
      if (Persistencia.Lista15A.Count != 0)
      {
        // Suggested name Formulario_RC-15A. Work happens only when the dialog returns true.
        var dlg = new SaveFileDialog() { FileName = "Formulario_RC-15A", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // The output file is created now and closed after the using block.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // Document opened before any page is added.
            document.Open();
            copy.SetLinearPageMode();

            // Last reader over a filled copy, closed at the end.
            PdfReader reader = null;
            MemoryStream tempStream = new MemoryStream();

            // One copy per record, in list order.
            for (int j = 0; j < Persistencia.Lista15A.Count; j++)
            {
              tempStream = new MemoryStream();
              PdfReader readerRead;
              // Template Formulario_RC-15A.pdf with the usual directory rule.
              string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Formulario_RC-15A.pdf";
              readerRead = new PdfReader(templatePath);
              // A fresh stamper over the template per record.
              PdfStamper stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields = stamper.AcroFields;

              // set form 'semantics'
              var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
              // Fallback font for accented values in this copy.
              fields.AddSubstitutionFont(baseFont);
              // The record supplies location, frequency and the calculated values at 2, 5, 10, 20
              // and 50 m.
              Clase15A clase = Persistencia.Lista15A[j];
              // Long date in the current culture, recomputed for each copy.
              string fecha = DateTime.Today.ToString("D");

              // Company data is written inside its own try. A failure shows the legal-form
              // message, and the record's own fields are still written afterwards.
              try
              {
                // Company name, address and representative come from the first 1B record when it
                // exists.
                if (Persistencia.Lista1B.Count != 0)
                {
                  Clase_1B lista1B = Persistencia.Lista1B[0];
                  fields.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1B[0].NombreEmpresa);
                  fields.SetField("DIRECCIÓN", Persistencia.Lista1B[0].DireccionEmpresa);
                  fields.SetField("NOMBRE", lista1B.NombresRepresentanteLegal + " " + lista1B.ApellidoPaternoRepresentanteLegal);
                }

                // Evaluated second, so the 1A data replaces the 1B values whenever both lists have
                // records.
                if (Persistencia.Lista1A.Count != 0)
                {
                  Clase_1A lista1A = Persistencia.Lista1A[0];
                  fields.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1A[0].NombreEmpresa);
                  fields.SetField("DIRECCIÓN", Persistencia.Lista1A[0].DireccionEmpresa);
                  // NOMBRE here is given names plus the paternal surname only. Given names "X" and
                  // paternal "Y" print "X Y".
                  fields.SetField("NOMBRE", lista1A.NombresRepresentanteLegal + " " + lista1A.ApellidoPaternoRepresentanteLegal);
                }
              }
              catch (Exception ex)
              {
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Ingrese todo la información del Formulario Legal");
              }

              // The record's fields are written after the company block whether or not that block
              // failed.
              fields.SetField("PROVINCIA", clase.Provincia);
              fields.SetField("CIUDAD", clase.Ciudad);
              fields.SetField("LOCALIDAD", clase.Localidad);
              // Latitude and longitude are copied as stored strings. Unlike the structure form,
              // they are not built from degree parts here.
              fields.SetField("LATITUD", clase.Latitud);
              fields.SetField("LONGITUD", clase.Longitud);
              fields.SetField("FRECUENCIAS MHz", clase.Frecuencia);
              fields.SetField("Slím OCUPACIONAL Wm2", clase.SlimOcupacional);
              fields.SetField("Slím POBLACIONAL Wm2", clase.SlimPoblacional);
              fields.SetField("Altura h m", clase.Altura);
              // Five distances map to separate fields: 2, 5, 10, 20 and 50 m. The R, p * R2 and
              // Slím rows follow the same five columns.
              fields.SetField("VALOR CALCULADO PARA R m, 2 m", clase.R2);
              fields.SetField("VALOR CALCULADO PARA R m, 5 m", clase.R5);
              fields.SetField("VALOR CALCULADO PARA R m, 10 m", clase.R10);
              fields.SetField("VALOR CALCULADO PARA R m, 20 m", clase.R20);
              fields.SetField("VALOR CALCULADO PARA R m, 50 m", clase.R50);
              fields.SetField("POTENCIA MAXIMA DEL EQUIPO W, Row 1", clase.PotenciaMax);
              fields.SetField("GANACIA MAXIMA DE LA ANTENA, Row 1", clase.GanaciaMax);
              fields.SetField("VALOR DE PIRE W, Row 1", clase.Pire);
              fields.SetField("VALOR DE p * R2, 2 m", clase.P2);
              fields.SetField("VALOR DE p * R2, 5 m", clase.P5);
              fields.SetField("VALOR DE p * R2, 10 m", clase.P10);
              fields.SetField("VALOR DE p * R2, 20 m", clase.P20);
              fields.SetField("VALOR DE p * R2, 50 m", clase.P50);
              fields.SetField("VALOR DE Slím Wm2, 2 m", clase.Slim2);
              fields.SetField("VALOR DE Slím Wm2, 5 m", clase.Slim5);
              fields.SetField("VALOR DE Slím Wm2, 10 m", clase.Slim10);
              fields.SetField("VALOR DE Slím Wm2, 20 m", clase.Slim20);
              fields.SetField("VALOR DE Slím Wm2, 50 m", clase.Slim50);
              fields.SetField("FECHA", fecha);
              fields.SetField("FECHA_2", fecha);

              // Fields and free-text annotations are flattened before merging.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              // The buffer stays open after Close so ToArray can read it.
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Filled copy reread from memory.
              reader = new PdfReader(tempStream.ToArray());

              // Appends this record's pages in order.
              for (int i = 1; i <= reader.NumberOfPages; i++)
              {
                copy.AddPage(copy.GetImportedPage(reader, i));
              }
            }

            // Closes the last reader, if any copy was produced.
            if (reader != null)
            {
              reader.Close();
            }

            tempStream.Dispose();
            // Finishes the merged PDF inside the using block.
            document.Close();
          }

          // Releases the output file.
          ms.Close();
        }
      }
      else
      {
        // No exposure records exist, so no file is produced.
        MessageBox.Show("Genere el Formulario FO-DRE-16");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfFormTodos.
    /// </summary>
    public void Todos()
    {
      //Validar que todos los formularios esten llenos
      if (Persistencia.Lista1B.Count != 0 &&
          Persistencia.Lista2A.Count != 0 &&
          Persistencia.Lista3A.Count != 0 &&
          Persistencia.Lista4A.Count != 0 &&
          (Persistencia.Circuito9B.Count != 0 || Persistencia.Lista9A.Count != 0))
      {
        // The guard requires 1B, 2A, 3A and 4A data, plus at least one of 9B or 9A. 15A is checked
        // later, and only produces a message if it is missing. The 1A and 5A lists are not used in
        // this merge.
        var dlg = new SaveFileDialog() { FileName = "Formas_MDBA", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // Shared counter, reused for structure numbers, antenna numbers, equipment row suffixes
          // and 9B row numbers. It is reset before each of those sections except the first.
          int nautomatico = 1;
          // The output file is created when the dialog is confirmed and closed at the end of the
          // using block.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // Document opened before the first import.
            document.Open();
            copy.SetLinearPageMode();

            // insertar primera paguna de el formulario 1B
            MemoryStream tempStream = new MemoryStream();
            PdfReader readerRead;
            // The 1B legal page comes first in the merged file.
            string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Legal_1B.pdf";
            readerRead = new PdfReader(templatePath);
            // The first page is stamped into a buffer, not the file, so it can be merged like
            // every other section.
            PdfStamper stamper = new PdfStamper(readerRead, tempStream);

            AcroFields fields = stamper.AcroFields;

            // set form 'semantics'
            var baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
            // This font object is reused as the substitution font by every later copy in this
            // method.
            fields.AddSubstitutionFont(baseFont);

            string elegimosObjeto = string.Empty;

            string elegimosTipoSistema = string.Empty;

            // Index 0 exists because the guard required Lista1B to be non-empty.
            Clase_1B clase = Persistencia.Lista1B[0];
            // Same codes as PdfForm1B: Registro→E, Renovación→R, Modificación→M.
            if (clase.ObjetoSolicitud == "Registro")
            {
              elegimosObjeto = "E";
            }

            if (clase.ObjetoSolicitud == "Renovación")
            {
              elegimosObjeto = "R";
            }

            if (clase.ObjetoSolicitud == "Modificación")
            {
              elegimosObjeto = "M";
            }

            // TipoUso maps to PR or EX. Other values leave the field empty.
            if (clase.TipoUso == "Privado")
            {
              elegimosTipoSistema = "PR";
            }

            if (clase.TipoUso == "Explotación")
            {
              elegimosTipoSistema = "EX";
            }

            // Long date in the current culture, also reused by the 15A section.
            string fecha = DateTime.Today.ToString("D");
            // Unlike PdfForm1B, these writes have no try, so an exception here ends the method.
            fields.SetField("OBJETO DE LA SOLICITUD", elegimosObjeto);
            fields.SetField("TIPO DE SISTEMA", elegimosTipoSistema);
            fields.SetField("RUC", clase.Ruc);
            fields.SetField("NOMBRE DE LA EMPRESA", clase.NombreEmpresa);
            fields.SetField("ACTIVIDAD DE LA EMPRESA", clase.ActividadEmpresa);
            fields.SetField("PROVINCIA", clase.ProvinciaEmpresa);
            fields.SetField("CIUDAD", clase.CiudadEmpresa);
            fields.SetField("DIRECCION", clase.DireccionEmpresa);
            fields.SetField("TELEFONO  FAX", clase.TelefonoEmpresa);
            fields.SetField("NOMBRES", clase.NombresRepresentanteLegal);
            fields.SetField("APELLIDO MATERNO", clase.ApellidoMaternoRepresentanteLegal);
            fields.SetField("APELLIDO PATERNO", clase.ApellidoPaternoRepresentanteLegal);
            fields.SetField("CI", clase.CedulaRepresentanteLegal);
            fields.SetField("NOMBRE", clase.NombresRepresentanteLegal + " " + clase.ApellidoPaternoRepresentanteLegal + " " + clase.ApellidoMaternoRepresentanteLegal);
            fields.SetField("CARGO", clase.CargoRepresentante);
            fields.SetField("email", clase.MailRepresentante);
            fields.SetField("LIC PROF", clase.CedulaRepresentanteLegal);
            fields.SetField("FECHA", fecha);
            fields.SetField("FECHA_2", fecha);

            // The legal page is flattened before being merged.
            stamper.FormFlattening = true;
            stamper.FreeTextFlattening = true;
            // The buffer stays open after the stamper closes, for ToArray.
            stamper.Writer.CloseStream = false;
            stamper.Close();
            readerRead.Close();
            // reader is first assigned here, so it is non-null for the final Close even when later
            // sections add nothing.
            PdfReader reader = new PdfReader(tempStream.ToArray());

            // Appends the legal page or pages first.
            for (int j = 1; j <= reader.NumberOfPages; j++)
            {
              copy.AddPage(copy.GetImportedPage(reader, j));
            }

            // Insertar forma 2A
            tempStream = new MemoryStream();
            // Structure records, three per copy, following PdfForm2A. nautomatico starts at 1
            // because it has not been used yet.
            for (int i = 0; i < Persistencia.Lista2A.Count; i += 3)
            {
              tempStream = new MemoryStream();
              // The template path is built inline. The directory rule is the same.
              readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Estructuras_2A.pdf");
              stamper = new PdfStamper(readerRead, tempStream);

              // Fields of the new copy. The variable is reused from the legal page.
              fields = stamper.AcroFields;

              // set form 'semantics'
              fields.AddSubstitutionFont(baseFont);
              // First record of the group fills the unsuffixed block.
              Clase_2A clase2A = Persistencia.Lista2A[i];
              fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE", clase2A.TipoEstructura);
              fields.SetField("ALTURA DE LA ESTRUCTURA snm m", clase2A.AlturaEstructura);
              fields.SetField("PROVINCIA1", clase2A.Provincia);
              fields.SetField("CIUDAD/CANTON", clase2A.Canton);
              fields.SetField("LOCALIDADCALLE y NoRow1", clase2A.Localidad + ";" + clase2A.NombreNodo);
              fields.SetField("LATITUD", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
              fields.SetField("LONGITUD", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
              fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA", clase2A.RegistroEstructura);
              // Structure number continues across copies within this section.
              fields.SetField("ESTRUCTURA", nautomatico.ToString(CultureInfo.InvariantCulture));
              // Owner always comes from the first 1B record, which the guard guarantees. There is
              // no try here and no 1A override, unlike PdfForm2A.
              fields.SetField("PROPIETARIO DE LA ESTRUCTURA", Persistencia.Lista1B[0].NombreEmpresa);
              nautomatico++;

              //Segunda tabla
              if (Persistencia.Lista2A.Count > i + 1)
              {
                // Second block uses the record at i+1 when it exists.
                clase2A = Persistencia.Lista2A[i + 1];
                fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_2", clase2A.TipoEstructura);
                fields.SetField("ALTURA DE LA ESTRUCTURA snm m_2", clase2A.AlturaEstructura);
                fields.SetField("PROVINCIA_2", clase2A.Provincia);
                fields.SetField("CIUDAD  CANTON_2", clase2A.Canton);
                fields.SetField("LOCALIDADCALLE_2", clase2A.Localidad + ";" + clase2A.NombreNodo);
                fields.SetField("LATITUD_2", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
                fields.SetField("LONGITUD_2", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
                fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_2", clase2A.RegistroEstructura);
                // Plain ToString here. For a positive int the digits are the same as the invariant
                // form used elsewhere.
                fields.SetField("ESTRUCTURA_2", nautomatico.ToString());
                fields.SetField("PROPIETARIO DE LA ESTRUCTURA_2", Persistencia.Lista1B[0].NombreEmpresa);
                nautomatico++;
              }

              //Tercera Tabla
              if (Persistencia.Lista2A.Count > i + 2)
              {
                // Third block uses the record at i+2 when it exists.
                clase2A = Persistencia.Lista2A[i + 2];
                fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_3", clase2A.TipoEstructura);
                fields.SetField("ALTURA DE LA ESTRUCTURA snm m_3", clase2A.AlturaEstructura);
                fields.SetField("PROVINCIA_3", clase2A.Provincia);
                fields.SetField("CIUDAD_3", clase2A.Canton);
                fields.SetField("LOCALIDADCALLE_3", clase2A.Localidad + ";" + clase2A.NombreNodo);
                fields.SetField("LATITUD_3", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
                fields.SetField("LONGITUD_3", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
                fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_3", clase2A.RegistroEstructura);
                fields.SetField("ESTRUCTURA_3", nautomatico.ToString(CultureInfo.InvariantCulture));
                fields.SetField("PROPIETARIO DE LA ESTRUCTURA_3", Persistencia.Lista1B[0].NombreEmpresa);
                nautomatico++;
              }

              // Each structure copy is flattened before merging.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Reread of the structure copy for import.
              reader = new PdfReader(tempStream.ToArray());

              // Structure pages follow the legal page.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Insertar forma 3A
            tempStream = new MemoryStream();
            // Antenna numbering starts again at 1, independent of the structure numbers.
            nautomatico = 1;
            // Antennas six per copy, as in PdfForm3A. With 13 antennas, three copies are produced.
            for (int i = 0; i < Persistencia.Lista3A.Count; i += 6)
            {
              tempStream = new MemoryStream();
              // Antenna template opened fresh for each copy.
              readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Antenas_3A.pdf");
              stamper = new PdfStamper(readerRead, tempStream);

              fields = stamper.AcroFields;

              // set form 'semantics'

              fields.AddSubstitutionFont(baseFont);
              Clase_3A clase3A = Persistencia.Lista3A[i];
              fields.SetField("ANTENA 1CODIGO DE ANTENA", clase3A.Codigo);
              fields.SetField("ANTENA 1MARCA", clase3A.Marca);
              fields.SetField("ANTENA 1MODELO", clase3A.Modelo);
              fields.SetField("ANTENA 1RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
              fields.SetField("ANTENA 1TIPO", clase3A.Tipo);
              fields.SetField("ANTENA 1IMPEDANCIA ohmios", clase3A.Impedancia);
              fields.SetField("ANTENA 1POLARIZACION", clase3A.Polarizacion);
              fields.SetField("ANTENA 1GANANCIA dBd", clase3A.Ganancia);
              fields.SetField("ANTENA 1DIÁMETRO m", clase3A.Diametro);
              fields.SetField("ANTENA 1AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
              fields.SetField("ANTENA 1ANGULO DE ELEVACION", clase3A.Angulo);
              fields.SetField("ANTENA 1ALTURA BASEANTENA m", clase3A.Altura);
              // Running antenna number for block 1 of this copy.
              fields.SetField("ANTENA 1", nautomatico.ToString(CultureInfo.InvariantCulture));
              nautomatico++;

              //Segunda tabla
              if (Persistencia.Lista3A.Count > i + 1)
              {
                // Block 2 uses the record at i+1 when present.
                clase3A = Persistencia.Lista3A[i + 1];
                fields.SetField("ANTENA 2CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 2MARCA", clase3A.Marca);
                fields.SetField("ANTENA 2MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 2RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 2TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 2IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 2POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 2GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 2DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 2AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 2ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 2ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 2", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Tercera Tabla
              if (Persistencia.Lista3A.Count > i + 2)
              {
                // Block 3 uses the record at i+2 when present.
                clase3A = Persistencia.Lista3A[i + 2];
                fields.SetField("ANTENA 3CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 3MARCA", clase3A.Marca);
                fields.SetField("ANTENA 3MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 3RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 3TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 3IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 3POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 3GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 3DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 3AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 3ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 3ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 3", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //cuarta tabla
              if (Persistencia.Lista3A.Count > i + 3)
              {
                // Block 4 uses the record at i+3 when present.
                clase3A = Persistencia.Lista3A[i + 3];
                fields.SetField("ANTENA 4CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 4MARCA", clase3A.Marca);
                fields.SetField("ANTENA 4MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 4RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 4TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 4IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 4POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 4GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 4DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 4AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 4ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 4ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 4", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Quinta tabla
              if (Persistencia.Lista3A.Count > i + 4)
              {
                // Block 5 uses the record at i+4 when present.
                clase3A = Persistencia.Lista3A[i + 4];
                fields.SetField("ANTENA 5CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 5MARCA", clase3A.Marca);
                fields.SetField("ANTENA 5MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 5RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 5TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 5IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 5POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 5GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 5DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 5AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 5ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 5ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 5", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Sexta Tabla
              if (Persistencia.Lista3A.Count > i + 5)
              {
                // Block 6 uses the record at i+5, the last slot before the next copy.
                clase3A = Persistencia.Lista3A[i + 5];
                fields.SetField("ANTENA 6CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 6MARCA", clase3A.Marca);
                fields.SetField("ANTENA 6MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 6RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 6TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 6IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 6POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 6GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 6DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 6AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 6ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 6ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 6", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              // Antenna copy flattened before it joins the merge.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Antenna copy reread from its buffer.
              reader = new PdfReader(tempStream.ToArray());

              // Antenna pages follow the structure pages.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Insertar forma 4A
            tempStream = new MemoryStream();
            // Equipment rows start again at suffix _1.
            nautomatico = 1;
            // The equipment form is a single copy holding all Lista4A records, as in PdfForm4A.
            readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Equipamiento_4A.pdf");
            stamper = new PdfStamper(readerRead, tempStream);

            // Separate variable for the equipment template's fields.
            AcroFields fields4A = stamper.AcroFields;

            // set form 'semantics'

            fields4A.AddSubstitutionFont(baseFont);
            // Record i writes the fields ending in _(i+1). Rows beyond the template's numbered
            // fields are not shown.
            for (int i = 0; i < Persistencia.Lista4A.Count; i++)
            {
              Clase_4A clase4A = Persistencia.Lista4A[i];

              fields4A.SetField("TIPO DE ESTACION_" + nautomatico, clase4A.Tipo);
              fields4A.SetField("CODIGO DEL EQUIPO_" + nautomatico, clase4A.Codigo);
              fields4A.SetField("MARCA_" + nautomatico, clase4A.Marca);
              fields4A.SetField("MODELO_" + nautomatico, clase4A.Modelo);
              fields4A.SetField("ANCHURA DE BANDA kHz o MHz_" + nautomatico, clase4A.AnchodeBanda);
              fields4A.SetField("SEPARACION ENTRE Tx Y Rx MHz_" + nautomatico, clase4A.Separaciontxrx);
              fields4A.SetField("TTIPO DE MODULACION_" + nautomatico, clase4A.Modulacion);
              fields4A.SetField("VELOCIDAD DE TRANSMISION Kbps_" + nautomatico, clase4A.Velocidadtx);
              fields4A.SetField("POTENCIA DE SALIDA Watts_" + nautomatico, clase4A.Potencia);
              fields4A.SetField("RANGO DE OPERACION MHz_" + nautomatico, clase4A.RangoOpeeracion);
              fields4A.SetField("SENSIBILIDAD mV o dBm_" + nautomatico, clase4A.Sencibilidad);
              fields4A.SetField("MAXIMA DESVIACION DE FRECUENCIA kHz_" + nautomatico, clase4A.MaximaDesviacionF);
              // Advances to the next row suffix.
              nautomatico++;
            }

            // The equipment copy is flattened before merging.
            stamper.FormFlattening = true;
            stamper.FreeTextFlattening = true;
            stamper.Writer.CloseStream = false;
            stamper.Close();
            readerRead.Close();
            // Equipment copy reread from memory.
            reader = new PdfReader(tempStream.ToArray());

            // Equipment pages follow the antenna pages.
            for (int j = 1; j <= reader.NumberOfPages; j++)
            {
              copy.AddPage(copy.GetImportedPage(reader, j));
            }

            // Insertar forma 9A
            tempStream = new MemoryStream();
            // With a null Lista9A the link section is skipped. An empty list simply runs the loop
            // zero times.
            if (Persistencia.Lista9A != null)
            {
              // One link copy per Clase_9A record, as in PdfForm9A.
              for (int i = 0; i < Persistencia.Lista9A.Count; i++)
              {
                tempStream = new MemoryStream();
                // Link template opened fresh for each record.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9A.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields9A = stamper.AcroFields;

                // set form 'semantics'

                fields9A.AddSubstitutionFont(baseFont);
                // Link record for this copy.
                Clase_9A clase9A = Persistencia.Lista9A[i];
                string elegirTipoOperacion = string.Empty;
                // Operation code: Secuencia Directa→D, TDMA→T, FHSS→F, HIBRIDO→H, OFDM→O,
                // otherwise empty.
                if (clase9A.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase9A.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase9A.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase9A.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase9A.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                // Link header fields, copied as stored strings.
                fields9A.SetField("No ENLACE", clase9A.NEnlace);
                fields9A.SetField("BANDA DE FRECUENCIAS MHz", clase9A.BandaFrecuencia);
                fields9A.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields9A.SetField("DISTANCIA DEL ENLACE Km", clase9A.NDistanciaEnlace);
                // End station 1 of the link.
                fields9A.SetField("INDICATIVORow1", clase9A.Indicativo1);
                fields9A.SetField("AC AMIERow1", clase9A.Ac1);
                fields9A.SetField("ESTRUCTURA ASOCIADARow1", clase9A.EstructuraAsociada1);
                fields9A.SetField("ANTENAS ASOCIADASRow1", clase9A.AntenaAsociada1);
                fields9A.SetField("POTENCIA DE OPERACION mWRow1", clase9A.MaxPotenciaSalida1);
                fields9A.SetField("EQUIPO UTILIZADORow1", clase9A.EquipoUtilizado1);
                // End station 2 of the link.
                fields9A.SetField("INDICATIVORow2", clase9A.Indicativo2);
                fields9A.SetField("AC AMIERow2", clase9A.Ac2);
                fields9A.SetField("ESTRUCTURA ASOCIADARow2", clase9A.EstructuraAsociada2);
                fields9A.SetField("ANTENAS ASOCIADASRow2", clase9A.AntenaAsociada2);
                fields9A.SetField("POTENCIA DE OPERACION mWRow2", clase9A.MaxPotenciaSalida2);
                fields9A.SetField("EQUIPO UTILIZADORow2", clase9A.EquipoUtilizado2);

                // Link copy flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Link copy reread.
                reader = new PdfReader(tempStream.ToArray());

                // Link pages follow the equipment pages.
                for (int j = 1; j <= reader.NumberOfPages; j++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, j));
                }
              }
            }

            tempStream = new MemoryStream();
            // System pages, one to three per system, following the same fixed-station thresholds
            // as PdfForm9B. An empty Circuito9B adds nothing.
            for (int j = 0; j < Persistencia.Circuito9B.Count; j++)
            {
              tempStream = new MemoryStream();
              // Fixed-station count that selects the layout. More than 112 selects no branch and
              // adds no pages for that system.
              int numeroFijas = Persistencia.Circuito9B[j].ListaEstacionesFijas9B.Count;
              // Up to 12 stations: the single 9B template.
              if (numeroFijas < 13)
              {
                // 9B template for this system.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields9B = stamper.AcroFields;

                // set form 'semantics'

                fields9B.AddSubstitutionFont(baseFont);
                // Header from element 0 of the system's Lista9B.
                Clase_9B clase9B = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Operation code mapping, identical to the one in PdfForm9B.
                if (clase9B.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase9B.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase9B.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase9B.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase9B.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields9B.SetField("No SISTEMARow1", clase9B.NSistema);
                // The stored station count plus one is written, so "3" prints "4". int.Parse
                // throws on non-numeric text.
                fields9B.SetField("No ESTACIONES POR SISTEMARow1", (int.Parse(clase9B.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields9B.SetField("BANDA DE FRECUENCIAS", clase9B.BandaFrecuencia);
                fields9B.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields9B.SetField("INDICATIVO", clase9B.Indicativo1);
                fields9B.SetField("AC AMIE", clase9B.Ac1);
                fields9B.SetField("ESTRUCTURA ASOCIADA", clase9B.EstructuraAsociada1);
                fields9B.SetField("ANTENA ASOCIADA", clase9B.AntenaAsociada1);
                fields9B.SetField("POTENCIA DE OPERACION", clase9B.MaxPotenciaSalida1);
                fields9B.SetField("EQUIPO UTILIZADO", clase9B.EquipoUtilizado1);
                // nautomatico now serves as the row counter and restarts at 1 for this system.
                nautomatico = 1;
                // Station i fills Row(i + 1).
                for (int i = 0; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                // System copy flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // System copy reread.
                reader = new PdfReader(tempStream.ToArray());

                // This system's page is appended.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas >= 13 && numeroFijas < 32)
              {
                // 13 to 31 stations: one 9B_2 page holding every station.
                nautomatico = 1;
                tempStream = new MemoryStream();

                // pagina 1 
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                // Fields for the 9B_2 copy, with the shared font registered below.
                AcroFields fields9B = stamper.AcroFields;

                // set form 'semantics'
                fields9B.AddSubstitutionFont(baseFont);

                // The header fields are rewritten on every station pass with the same values,
                // while the row fields advance.
                foreach (ClaseEstacionesFijas_9B clase2 in Persistencia.Circuito9B[j].ListaEstacionesFijas9B)
                {
                  // Header source is always element 0 of Lista9B.
                  Clase_9B clase9B = Persistencia.Circuito9B[j].Lista9B[0];
                  string elegirTipoOperacion = string.Empty;
                  if (clase9B.TipoOperacion == "Secuencia Directa")
                  {
                    elegirTipoOperacion = "D";
                  }

                  if (clase9B.TipoOperacion == "TDMA")
                  {
                    elegirTipoOperacion = "T";
                  }

                  if (clase9B.TipoOperacion == "FHSS")
                  {
                    elegirTipoOperacion = "F";
                  }

                  if (clase9B.TipoOperacion == "HIBRIDO")
                  {
                    elegirTipoOperacion = "H";
                  }

                  if (clase9B.TipoOperacion == "OFDM")
                  {
                    elegirTipoOperacion = "O";
                  }

                  fields9B.SetField("No SISTEMARow1", clase9B.NSistema);
                  // The 9B_2 template names this field without the Row1 suffix.
                  fields9B.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase9B.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                  fields9B.SetField("BANDA DE FRECUENCIAS", clase9B.BandaFrecuencia);
                  fields9B.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                  fields9B.SetField("INDICATIVO", clase9B.Indicativo1);
                  fields9B.SetField("AC AMIE", clase9B.Ac1);
                  fields9B.SetField("ESTRUCTURA ASOCIADA", clase9B.EstructuraAsociada1);
                  fields9B.SetField("ANTENA ASOCIADA", clase9B.AntenaAsociada1);
                  fields9B.SetField("POTENCIA DE OPERACION", clase9B.MaxPotenciaSalida1);
                  fields9B.SetField("EQUIPO UTILIZADO", clase9B.EquipoUtilizado1);
                  // Station rows are numbered from 1 on this page.
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                // Flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Reread for import.
                reader = new PdfReader(tempStream.ToArray());

                // This system's page is appended.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas >= 32 && numeroFijas <= 77)
              {
                // 32 to 77 stations: a 9B_2 page with the first 32, then a 9B_3 page with the
                // rest.
                nautomatico = 1;
                tempStream = new MemoryStream();

                // pagina 1 
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields9B = stamper.AcroFields;
                fields9B.AddSubstitutionFont(baseFont);
                // Header from element 0 of Lista9B, printed on the first page only.
                Clase_9B clase9B = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Operation code for the header.
                if (clase9B.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase9B.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase9B.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase9B.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase9B.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields9B.SetField("No SISTEMARow1", clase9B.NSistema);
                // Station count plus one.
                fields9B.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase9B.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields9B.SetField("BANDA DE FRECUENCIAS", clase9B.BandaFrecuencia);
                fields9B.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields9B.SetField("INDICATIVO", clase9B.Indicativo1);
                fields9B.SetField("AC AMIE", clase9B.Ac1);
                fields9B.SetField("ESTRUCTURA ASOCIADA", clase9B.EstructuraAsociada1);
                fields9B.SetField("ANTENA ASOCIADA", clase9B.AntenaAsociada1);
                fields9B.SetField("POTENCIA DE OPERACION", clase9B.MaxPotenciaSalida1);
                fields9B.SetField("EQUIPO UTILIZADO", clase9B.EquipoUtilizado1);
                // Indices 0 to 31. The branch guarantees at least 32 stations.
                for (int i = 0; i < 32; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // First page reread.
                reader = new PdfReader(tempStream.ToArray());

                // First page appended before the continuation page.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 2
                tempStream = new MemoryStream();
                // Continuation template 9B_3, with station rows only.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                fields9B = stamper.AcroFields;
                fields9B.AddSubstitutionFont(baseFont);
                // Rows restart at 1 on the continuation page.
                nautomatico = 1;
                // Index 32 onward. With 40 stations, indices 32 to 39 fill Row1 to Row8.
                for (int i = 32; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Continuation page reread.
                reader = new PdfReader(tempStream.ToArray());

                // Continuation page appended after the first.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
              else if (numeroFijas > 77 && numeroFijas <= 112)
              {
                // 78 to 112 stations: 32 rows on 9B_2, 45 on the first 9B_3 page and the rest on a
                // second 9B_3 page.
                nautomatico = 1;
                tempStream = new MemoryStream();

                // pagina 1 
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_2.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields9B = stamper.AcroFields;

                // set form 'semantics'
                fields9B.AddSubstitutionFont(baseFont);
                // Header from element 0 of Lista9B.
                Clase_9B clase9B = Persistencia.Circuito9B[j].Lista9B[0];
                string elegirTipoOperacion = string.Empty;
                // Operation code for the header.
                if (clase9B.TipoOperacion == "Secuencia Directa")
                {
                  elegirTipoOperacion = "D";
                }

                if (clase9B.TipoOperacion == "TDMA")
                {
                  elegirTipoOperacion = "T";
                }

                if (clase9B.TipoOperacion == "FHSS")
                {
                  elegirTipoOperacion = "F";
                }

                if (clase9B.TipoOperacion == "HIBRIDO")
                {
                  elegirTipoOperacion = "H";
                }

                if (clase9B.TipoOperacion == "OFDM")
                {
                  elegirTipoOperacion = "O";
                }

                fields9B.SetField("No SISTEMARow1", clase9B.NSistema);
                // Station count plus one.
                fields9B.SetField("No ESTACIONES POR SISTEMA", (int.Parse(clase9B.NEstacionesPorSistema) + 1).ToString(CultureInfo.InvariantCulture));
                fields9B.SetField("BANDA DE FRECUENCIAS", clase9B.BandaFrecuencia);
                fields9B.SetField("TIPO DE OPERACION", elegirTipoOperacion);
                fields9B.SetField("INDICATIVO", clase9B.Indicativo1);
                fields9B.SetField("AC AMIE", clase9B.Ac1);
                fields9B.SetField("ESTRUCTURA ASOCIADA", clase9B.EstructuraAsociada1);
                fields9B.SetField("ANTENA ASOCIADA", clase9B.AntenaAsociada1);
                fields9B.SetField("POTENCIA DE OPERACION", clase9B.MaxPotenciaSalida1);
                fields9B.SetField("EQUIPO UTILIZADO", clase9B.EquipoUtilizado1);
                // First 32 stations.
                for (int i = 0; i < 32; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // First page reread.
                reader = new PdfReader(tempStream.ToArray());

                // First page appended.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 2
                tempStream = new MemoryStream();
                // Second page on 9B_3.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                fields9B = stamper.AcroFields;
                fields9B.AddSubstitutionFont(baseFont);
                // Rows restart for the second page.
                nautomatico = 1;
                // A fixed 45 stations, indices 32 to 76.
                for (int i = 32; i < 77; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Second page reread.
                reader = new PdfReader(tempStream.ToArray());

                // Second page appended.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }

                // pagina 3
                tempStream = new MemoryStream();
                // Third page, again on 9B_3.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Banda_Ancha_9B_3.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                fields9B = stamper.AcroFields;
                fields9B.AddSubstitutionFont(baseFont);
                // Rows restart for the third page.
                nautomatico = 1;
                // Index 77 up to the last station. With 112 stations, this fills Row1 to Row35.
                for (int i = 77; i < numeroFijas; i++)
                {
                  ClaseEstacionesFijas_9B clase2 = Persistencia.Circuito9B[j].ListaEstacionesFijas9B[i];
                  fields9B.SetField("INDICATIVORow" + nautomatico, clase2.Indicativo2);
                  fields9B.SetField("AC AMIERow" + nautomatico, clase2.Ac2);
                  fields9B.SetField("ESTRUCTURA ASOCIADARow" + nautomatico, clase2.EstructuraAsociada2);
                  fields9B.SetField("ANTENA ASOCIADARow" + nautomatico, clase2.AntenaAsociada2);
                  fields9B.SetField("POTENCIA DE OPERACION mWRow" + nautomatico, clase2.MaxPotenciaSalida2);
                  fields9B.SetField("EQUIPO UTILIZADORow" + nautomatico, clase2.EquipoUtilizado2);
                  fields9B.SetField("DISTANCIA EST CENTRAL  ESTACION FIJA KmRow" + nautomatico, clase2.DistanciaCentralFija);
                  nautomatico++;
                }

                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Third page reread.
                reader = new PdfReader(tempStream.ToArray());

                // Third page appended.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
            }

            tempStream = new MemoryStream();
            // The exposure forms are optional here. If absent, a message is shown but the merged
            // file is still completed with the other sections.
            if (Persistencia.Lista15A.Count != 0)
            {
              // One exposure copy per record, as in PdfForm15A.
              for (int j = 0; j < Persistencia.Lista15A.Count; j++)
              {
                tempStream = new MemoryStream();
                // Exposure template opened fresh for each record.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Formulario_RC-15A.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields15A = stamper.AcroFields;
                // Shared font registered before any write.
                fields15A.AddSubstitutionFont(baseFont);

                // set form 'semantics'

                Clase15A clase15A = Persistencia.Lista15A[j];
                // The date is recomputed into the variable declared for the legal page.
                fecha = DateTime.Today.ToString("D");
                // Company block guarded separately. A failure shows the legal-form message, and
                // the record's fields are still written.
                try
                {
                  // 1B company data is written first.
                  if (Persistencia.Lista1B.Count != 0)
                  {
                    Clase_1B lista1B = Persistencia.Lista1B[0];
                    fields15A.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1B[0].NombreEmpresa);
                    fields15A.SetField("DIRECCIÓN", Persistencia.Lista1B[0].DireccionEmpresa);
                    fields15A.SetField("NOMBRE", lista1B.NombresRepresentanteLegal + " " + lista1B.ApellidoPaternoRepresentanteLegal);
                  }

                  // 1A data, when present, overwrites the 1B values just written.
                  if (Persistencia.Lista1A.Count != 0)
                  {
                    Clase_1A lista1A = Persistencia.Lista1A[0];
                    fields15A.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1A[0].NombreEmpresa);
                    fields15A.SetField("DIRECCIÓN", Persistencia.Lista1A[0].DireccionEmpresa);
                    fields15A.SetField("NOMBRE", lista1A.NombresRepresentanteLegal + " " + lista1A.ApellidoPaternoRepresentanteLegal);
                  }
                }
                catch (Exception ex)
                {
                  Console.WriteLine("Exception: {0}", ex.ToString());
                  MessageBox.Show("Ingrese todo la información del Formulario Legal");
                }

                // Location, frequency and calculated values come from the exposure record.
                fields15A.SetField("PROVINCIA", clase15A.Provincia);
                fields15A.SetField("CIUDAD", clase15A.Ciudad);
                fields15A.SetField("LOCALIDAD", clase15A.Localidad);
                fields15A.SetField("LATITUD", clase15A.Latitud);
                fields15A.SetField("LONGITUD", clase15A.Longitud);
                fields15A.SetField("FRECUENCIAS MHz", clase15A.Frecuencia);
                fields15A.SetField("Slím OCUPACIONAL Wm2", clase15A.SlimOcupacional);
                fields15A.SetField("Slím POBLACIONAL Wm2", clase15A.SlimPoblacional);
                fields15A.SetField("Altura h m", clase15A.Altura);
                fields15A.SetField("VALOR CALCULADO PARA R m, 2 m", clase15A.R2);
                fields15A.SetField("VALOR CALCULADO PARA R m, 5 m", clase15A.R5);
                fields15A.SetField("VALOR CALCULADO PARA R m, 10 m", clase15A.R10);
                fields15A.SetField("VALOR CALCULADO PARA R m, 20 m", clase15A.R20);
                fields15A.SetField("VALOR CALCULADO PARA R m, 50 m", clase15A.R50);
                fields15A.SetField("POTENCIA MAXIMA DEL EQUIPO W, Row 1", clase15A.PotenciaMax);
                fields15A.SetField("GANACIA MAXIMA DE LA ANTENA, Row 1", clase15A.GanaciaMax);
                fields15A.SetField("VALOR DE PIRE W, Row 1", clase15A.Pire);
                fields15A.SetField("VALOR DE p * R2, 2 m", clase15A.P2);
                fields15A.SetField("VALOR DE p * R2, 5 m", clase15A.P5);
                fields15A.SetField("VALOR DE p * R2, 10 m", clase15A.P10);
                fields15A.SetField("VALOR DE p * R2, 20 m", clase15A.P20);
                fields15A.SetField("VALOR DE p * R2, 50 m", clase15A.P50);
                fields15A.SetField("VALOR DE Slím Wm2, 2 m", clase15A.Slim2);
                fields15A.SetField("VALOR DE Slím Wm2, 5 m", clase15A.Slim5);
                fields15A.SetField("VALOR DE Slím Wm2, 10 m", clase15A.Slim10);
                fields15A.SetField("VALOR DE Slím Wm2, 20 m", clase15A.Slim20);
                fields15A.SetField("VALOR DE Slím Wm2, 50 m", clase15A.Slim50);
                fields15A.SetField("FECHA", fecha);
                fields15A.SetField("FECHA_2", fecha);

                // Exposure copy flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Exposure copy reread.
                reader = new PdfReader(tempStream.ToArray());

                // Exposure pages are the last section of the merged file.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
            }
            else
            {
              // The merge continues without exposure pages.
              MessageBox.Show("Genere el Formulario FO-DRE-16");
            }

            // reader is guaranteed non-null because the legal page always creates one.
            reader.Close();
            tempStream.Dispose();
            // Completes the merged PDF with every section added above.
            document.Close();
            // Closes the output file inside the using block, after the document is finished.
            ms.Close();
          }
        }
      }
      else
      {
        // Shown when any required list is empty or neither 9A nor 9B has data. No file is created.
        MessageBox.Show("Ingrese información en todos los Formularios y genere el FO-DRE-16");
      }
    }

    /// <summary>
    /// Metodo que genera el PdfFormTodosMT.
    /// </summary>
    public void TodosMt()
    {
      // Validar que todos los formularios esten completos
      if (Persistencia.Lista1A.Count != 0 &&
          Persistencia.Lista2A.Count != 0 &&
          Persistencia.Lista3A.Count != 0 &&
          Persistencia.Lista4A.Count != 0 &&
        Persistencia.Circuitos5A.Count != 0)
      {
        // The guard requires 1A, 2A, 3A, 4A and 5A data. 15A is checked later and is optional.
        // This merge never reads 9A or 9B.
        var dlg = new SaveFileDialog() { FileName = "Formas_MT", DefaultExt = ".pdf", Filter = "Text documents (.pdf)|*.pdf" };
        bool? result = dlg.ShowDialog();
        if (result == true)
        {
          // Shared counter for structure numbers, antenna numbers and equipment row suffixes. It
          // is reset before the antenna and equipment sections.
          int nautomatico = 1;
          // The output file is created once the dialog is confirmed.
          Stream ms = new FileStream(dlg.FileName, FileMode.Create);
          var document = new Document();
          using (var copy = new PdfCopy(document, ms))
          {
            // Document opened before the first import.
            document.Open();
            copy.SetLinearPageMode();

            // insertar primera pagina del Formulario 1A
            MemoryStream tempStream = new MemoryStream();
            PdfReader readerRead;
            // The 1A legal page comes first in this merged file.
            string templatePath = (System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Legal_1A.pdf";
            readerRead = new PdfReader(templatePath);
            // The legal page is stamped into a buffer so it can be merged like the others.
            PdfStamper stamper = new PdfStamper(readerRead, tempStream);

            AcroFields fields = stamper.AcroFields;

            // set form 'semantics'
            BaseFont baseFont = BaseFont.CreateFont("Helvetica", "Cp1252", true);
            // This font is reused by every later copy in this method.
            fields.AddSubstitutionFont(baseFont);
            // Index 0 exists because the guard required Lista1A to be non-empty.
            Clase_1A clase1A = Persistencia.Lista1A[0];

            string elegimosObjeto = string.Empty;

            string elegimosTipoSistema = string.Empty;

            string elegimosTipoUsoFrecuencias = string.Empty;

            string elegimosServicio = string.Empty;

            // Same ObjetoSolicitud codes as PdfForm1A: C, R, M and T.
            if (clase1A.ObjetoSolicitud == "Concesión")
            {
              elegimosObjeto = "C";
            }

            if (clase1A.ObjetoSolicitud == "Renovación")
            {
              elegimosObjeto = "R";
            }

            if (clase1A.ObjetoSolicitud == "Modificación")
            {
              elegimosObjeto = "M";
            }

            if (clase1A.ObjetoSolicitud == "Frecuencias Temporales")
            {
              elegimosObjeto = "T";
            }

            // TipoSistema maps to PR or EX.
            if (clase1A.TipoSistema == "Privado")
            {
              elegimosTipoSistema = "PR";
            }

            if (clase1A.TipoSistema == "Explotación")
            {
              elegimosTipoSistema = "EX";
            }

            // Frequency-use codes PR, CO, XP, RE and SO, as in PdfForm1A.
            if (clase1A.TipoUsoFreq == "Privativo")
            {
              elegimosTipoUsoFrecuencias = "PR";
            }

            if (clase1A.TipoUsoFreq == "Comunitario")
            {
              elegimosTipoUsoFrecuencias = "CO";
            }

            if (clase1A.TipoUsoFreq == "Explotación")
            {
              elegimosTipoUsoFrecuencias = "XP";
            }

            if (clase1A.TipoUsoFreq == "Restringido")
            {
              elegimosTipoUsoFrecuencias = "RE";
            }

            if (clase1A.TipoUsoFreq == "Social")
            {
              elegimosTipoUsoFrecuencias = "SO";
            }

            // Service codes RD, SB, RA, ER, FS and TR, as in PdfForm1A.
            if (clase1A.TipoServicio == "FM-RDV")
            {
              elegimosServicio = "RD";
            }

            if (clase1A.TipoServicio == "FM-SB")
            {
              elegimosServicio = "SB";
            }

            if (clase1A.TipoServicio == "FM-RA")
            {
              elegimosServicio = "RA";
            }

            if (clase1A.TipoServicio == "F-ER")
            {
              elegimosServicio = "ER";
            }

            if (clase1A.TipoServicio == "FMS-FS")
            {
              elegimosServicio = "FS";
            }

            if (clase1A.TipoServicio == "FM-TR")
            {
              elegimosServicio = "TR";
            }

            // Field writes are guarded, but flattening and Close sit outside the try. The legal
            // page is therefore still added even if a write fails.
            try
            {
              string fecha = DateTime.Today.ToString("D");
              fields.SetField("OBJETO DE LA SOLICITUD", elegimosObjeto);
              fields.SetField("TIPO DE SISTEMA", elegimosTipoSistema);
              fields.SetField("TIPO DE USO DE FRECUENCIAS", elegimosTipoUsoFrecuencias);
              fields.SetField("SERVICIO", elegimosServicio);
              fields.SetField("RUC", clase1A.Ruc);
              fields.SetField("NOMBRE DE LA EMPRESA", clase1A.NombreEmpresa);
              fields.SetField("ACTIVIDAD DE LA EMPRESA", clase1A.ActividadEmpresa);
              fields.SetField("PROVINCIA", clase1A.ProvinciaEmpresa);
              fields.SetField("CIUDAD", clase1A.CiudadEmpresa);
              fields.SetField("DIRECCION", clase1A.DireccionEmpresa);
              fields.SetField("TELEFONO  FAX", clase1A.TelefonoEmpresa);
              fields.SetField("NOMBRES", clase1A.NombresRepresentanteLegal);
              fields.SetField("APELLIDO MATERNO", clase1A.ApellidoMaternoRepresentanteLegal);
              fields.SetField("APELLIDO PATERNO", clase1A.ApellidoPaternoRepresentanteLegal);
              fields.SetField("CI", clase1A.CedulaRepresentanteLegal);
              fields.SetField("NOMBRE", clase1A.NombresRepresentanteLegal + " " + clase1A.ApellidoPaternoRepresentanteLegal + " " + clase1A.ApellidoMaternoRepresentanteLegal);
              fields.SetField("CARGO", clase1A.CargoRepresentante);
              fields.SetField("e-mail", clase1A.MailRepresentante);
              fields.SetField("DIRECCION CIUDAD, CALLE Y No", clase1A.DireccionEmpresa);
              fields.SetField("FECHA", fecha);
              fields.SetField("FECHA_2", fecha);
            }
            catch (Exception ex)
            {
              Console.WriteLine("Exception: {0}", ex.ToString());
              // After this message, the partly filled legal page still goes into the merge.
              MessageBox.Show("Ingrese todos los datos correspondientes al Formulario RC-1A");
            }

            // Flattening runs whether or not the writes above succeeded.
            stamper.FormFlattening = true;
            stamper.FreeTextFlattening = true;
            stamper.Writer.CloseStream = false;
            stamper.Close();
            readerRead.Close();
            // First reader of the merge. It is non-null for the final Close.
            PdfReader reader = new PdfReader(tempStream.ToArray());

            // The legal page is appended first.
            for (int j = 1; j <= reader.NumberOfPages; j++)
            {
              copy.AddPage(copy.GetImportedPage(reader, j));
            }

            // Insertar forma 2A
            tempStream = new MemoryStream();
            // Structures three per copy, with numbering continuing from 1.
            for (int i = 0; i < Persistencia.Lista2A.Count; i += 3)
            {
              tempStream = new MemoryStream();
              // Structure template opened fresh for each copy.
              readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Estructuras_2A.pdf");
              stamper = new PdfStamper(readerRead, tempStream);

              fields = stamper.AcroFields;

              // set form 'semantics'
              fields.AddSubstitutionFont(baseFont);
              // First record of the group.
              Clase_2A clase2A = Persistencia.Lista2A[i];
              fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE", clase2A.TipoEstructura);
              fields.SetField("ALTURA DE LA ESTRUCTURA snm m", clase2A.AlturaEstructura);
              fields.SetField("PROVINCIA1", clase2A.Provincia);
              fields.SetField("CIUDAD/CANTON", clase2A.Canton);
              fields.SetField("LOCALIDADCALLE y NoRow1", clase2A.Localidad + ";" + clase2A.NombreNodo);
              fields.SetField("LATITUD", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
              fields.SetField("LONGITUD", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
              // The first block's "RESPALDO SI" field is set to "X".
              fields.SetField("RESPALDO SI", "X");
              fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA", clase2A.RegistroEstructura);
              fields.SetField("ESTRUCTURA", nautomatico.ToString(CultureInfo.InvariantCulture));
              // The owner is the first 1A company, which the guard guarantees exists.
              fields.SetField("PROPIETARIO DE LA ESTRUCTURA", Persistencia.Lista1A[0].NombreEmpresa);
              nautomatico++;

              //Segunda tabla
              if (Persistencia.Lista2A.Count > i + 1)
              {
                // Second block uses the record at i+1 when present.
                clase2A = Persistencia.Lista2A[i + 1];
                fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_2", clase2A.TipoEstructura);
                fields.SetField("ALTURA DE LA ESTRUCTURA snm m_2", clase2A.AlturaEstructura);
                fields.SetField("PROVINCIA_2", clase2A.Provincia);
                fields.SetField("CIUDAD  CANTON_2", clase2A.Canton);
                fields.SetField("LOCALIDADCALLE_2", clase2A.Localidad + ";" + clase2A.NombreNodo);
                fields.SetField("LATITUD_2", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
                fields.SetField("LONGITUD_2", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
                fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_2", clase2A.RegistroEstructura);
                fields.SetField("ESTRUCTURA_2", nautomatico.ToString());
                fields.SetField("PROPIETARIO DE LA ESTRUCTURA_2", Persistencia.Lista1A[0].NombreEmpresa);
                nautomatico++;
              }

              //Tercera Tabla
              if (Persistencia.Lista2A.Count > i + 2)
              {
                // Third block uses the record at i+2 when present.
                clase2A = Persistencia.Lista2A[i + 2];
                fields.SetField("TIPO DE ESTRUCTURA DE SOPORTE_3", clase2A.TipoEstructura);
                fields.SetField("ALTURA DE LA ESTRUCTURA snm m_3", clase2A.AlturaEstructura);
                fields.SetField("PROVINCIA_3", clase2A.Provincia);
                fields.SetField("CIUDAD_3", clase2A.Canton);
                fields.SetField("LOCALIDADCALLE_3", clase2A.Localidad + ";" + clase2A.NombreNodo);
                fields.SetField("LATITUD_3", clase2A.GradoLatitud + "°" + clase2A.MinutoLatitud + "'" + clase2A.SegundoLatitud + "\"" + clase2A.UbicacionLatitud);
                fields.SetField("LONGITUD_3", clase2A.GradoLongitud + "°" + clase2A.MinutoLongitud + "'" + clase2A.SegundoLongitud + "\" W");
                // The third block has its own "RESPALDO SI_3" field, also set to "X".
                fields.SetField("RESPALDO SI_3", "X");
                fields.SetField("CODIGO DE REGISTRO DE LA ESTRUCTURA_3", clase2A.RegistroEstructura);
                fields.SetField("ESTRUCTURA_3", nautomatico.ToString(CultureInfo.InvariantCulture));
                fields.SetField("PROPIETARIO DE LA ESTRUCTURA_3", Persistencia.Lista1A[0].NombreEmpresa);
                nautomatico++;
              }

              // Structure copy flattened before merging.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Structure copy reread.
              reader = new PdfReader(tempStream.ToArray());

              // Structure pages follow the legal page.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Insertar forma 3A
            tempStream = new MemoryStream();
            // Antenna numbering restarts at 1.
            nautomatico = 1;
            // Six antennas per copy, as in PdfForm3A.
            for (int i = 0; i < Persistencia.Lista3A.Count; i += 6)
            {
              tempStream = new MemoryStream();
              // Antenna template opened fresh for each copy.
              readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Antenas_3A.pdf");
              stamper = new PdfStamper(readerRead, tempStream);

              fields = stamper.AcroFields;

              // set form 'semantics'
              fields.AddSubstitutionFont(baseFont);

              // Block 1 record of this copy.
              Clase_3A clase3A = Persistencia.Lista3A[i];
              fields.SetField("ANTENA 1CODIGO DE ANTENA", clase3A.Codigo);
              fields.SetField("ANTENA 1MARCA", clase3A.Marca);
              fields.SetField("ANTENA 1MODELO", clase3A.Modelo);
              fields.SetField("ANTENA 1RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
              fields.SetField("ANTENA 1TIPO", clase3A.Tipo);
              fields.SetField("ANTENA 1IMPEDANCIA ohmios", clase3A.Impedancia);
              fields.SetField("ANTENA 1POLARIZACION", clase3A.Polarizacion);
              fields.SetField("ANTENA 1GANANCIA dBd", clase3A.Ganancia);
              fields.SetField("ANTENA 1DIÁMETRO m", clase3A.Diametro);
              fields.SetField("ANTENA 1AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
              fields.SetField("ANTENA 1ANGULO DE ELEVACION", clase3A.Angulo);
              fields.SetField("ANTENA 1ALTURA BASEANTENA m", clase3A.Altura);
              fields.SetField("ANTENA 1", nautomatico.ToString(CultureInfo.InvariantCulture));
              nautomatico++;

              //Segunda tabla
              if (Persistencia.Lista3A.Count > i + 1)
              {
                // Block 2 uses the record at i+1.
                clase3A = Persistencia.Lista3A[i + 1];
                fields.SetField("ANTENA 2CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 2MARCA", clase3A.Marca);
                fields.SetField("ANTENA 2MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 2RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 2TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 2IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 2POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 2GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 2DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 2AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 2ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 2ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 2", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Tercera Tabla
              if (Persistencia.Lista3A.Count > i + 2)
              {
                // Block 3 uses the record at i+2.
                clase3A = Persistencia.Lista3A[i + 2];
                fields.SetField("ANTENA 3CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 3MARCA", clase3A.Marca);
                fields.SetField("ANTENA 3MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 3RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 3TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 3IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 3POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 3GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 3DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 3AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 3ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 3ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 3", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //cuarta tabla
              if (Persistencia.Lista3A.Count > i + 3)
              {
                // Block 4 uses the record at i+3.
                clase3A = Persistencia.Lista3A[i + 3];
                fields.SetField("ANTENA 4CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 4MARCA", clase3A.Marca);
                fields.SetField("ANTENA 4MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 4RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 4TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 4IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 4POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 4GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 4DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 4AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 4ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 4ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 4", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Quinta tabla
              if (Persistencia.Lista3A.Count > i + 4)
              {
                // Block 5 uses the record at i+4.
                clase3A = Persistencia.Lista3A[i + 4];
                fields.SetField("ANTENA 5CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 5MARCA", clase3A.Marca);
                fields.SetField("ANTENA 5MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 5RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 5TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 5IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 5POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 5GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 5DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 5AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 5ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 5ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 5", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              //Sexta Tabla
              if (Persistencia.Lista3A.Count > i + 5)
              {
                // Block 6 uses the record at i+5.
                clase3A = Persistencia.Lista3A[i + 5];
                fields.SetField("ANTENA 6CODIGO DE ANTENA", clase3A.Codigo);
                fields.SetField("ANTENA 6MARCA", clase3A.Marca);
                fields.SetField("ANTENA 6MODELO", clase3A.Modelo);
                fields.SetField("ANTENA 6RANGO DE FRECUENCIAS MHz", clase3A.RangoFrecuencias);
                fields.SetField("ANTENA 6TIPO", clase3A.Tipo);
                fields.SetField("ANTENA 6IMPEDANCIA ohmios", clase3A.Impedancia);
                fields.SetField("ANTENA 6POLARIZACION", clase3A.Polarizacion);
                fields.SetField("ANTENA 6GANANCIA dBd", clase3A.Ganancia);
                fields.SetField("ANTENA 6DIÁMETRO m", clase3A.Diametro);
                fields.SetField("ANTENA 6AZIMUT DE RADIACION MAXIMA", clase3A.Azimut);
                fields.SetField("ANTENA 6ANGULO DE ELEVACION", clase3A.Angulo);
                fields.SetField("ANTENA 6ALTURA BASEANTENA m", clase3A.Altura);
                fields.SetField("ANTENA 6", nautomatico.ToString(CultureInfo.InvariantCulture));
                nautomatico++;
              }

              // Antenna copy flattened before merging.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Antenna copy reread.
              reader = new PdfReader(tempStream.ToArray());

              // Antenna pages follow the structure pages.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // Insertar forma 4A
            tempStream = new MemoryStream();
            // Equipment suffixes restart at _1.
            nautomatico = 1;
            // A single equipment copy holds all Lista4A records.
            readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_Equipamiento_4A.pdf");
            stamper = new PdfStamper(readerRead, tempStream);
            AcroFields fields4A = stamper.AcroFields;

            // set form 'semantics'
            fields4A.AddSubstitutionFont(baseFont);
            // Record i fills the fields ending in _(i+1).
            for (int i = 0; i < Persistencia.Lista4A.Count; i++)
            {
              Clase_4A clase4A = Persistencia.Lista4A[i];

              fields4A.SetField("TIPO DE ESTACION_" + nautomatico, clase4A.Tipo);
              fields4A.SetField("CODIGO DEL EQUIPO_" + nautomatico, clase4A.Codigo);
              fields4A.SetField("MARCA_" + nautomatico, clase4A.Marca);
              fields4A.SetField("MODELO_" + nautomatico, clase4A.Modelo);
              fields4A.SetField("ANCHURA DE BANDA kHz o MHz_" + nautomatico, clase4A.AnchodeBanda);
              fields4A.SetField("SEPARACION ENTRE Tx Y Rx MHz_" + nautomatico, clase4A.Separaciontxrx);
              fields4A.SetField("TTIPO DE MODULACION_" + nautomatico, clase4A.Modulacion);
              fields4A.SetField("VELOCIDAD DE TRANSMISION Kbps_" + nautomatico, clase4A.Velocidadtx);
              fields4A.SetField("POTENCIA DE SALIDA Watts_" + nautomatico, clase4A.Potencia);
              fields4A.SetField("RANGO DE OPERACION MHz_" + nautomatico, clase4A.RangoOpeeracion);
              fields4A.SetField("SENSIBILIDAD mV o dBm_" + nautomatico, clase4A.Sencibilidad);
              fields4A.SetField("MAXIMA DESVIACION DE FRECUENCIA kHz_" + nautomatico, clase4A.MaximaDesviacionF);
              nautomatico++;
            }

            // Equipment copy flattened before merging.
            stamper.FormFlattening = true;
            stamper.FreeTextFlattening = true;
            stamper.Writer.CloseStream = false;
            stamper.Close();
            readerRead.Close();
            // Equipment copy reread.
            reader = new PdfReader(tempStream.ToArray());

            // Equipment pages follow the antenna pages.
            for (int j = 1; j <= reader.NumberOfPages; j++)
            {
              copy.AddPage(copy.GetImportedPage(reader, j));
            }

            // Insertar Forma 5A
            tempStream = new MemoryStream();
            // One circuit copy per element of Circuitos5A, as in PdfForm5A.
            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
            {
              tempStream = new MemoryStream();
              // Circuit template opened fresh for each circuit.
              readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Forma_ServiciosFMT_5A.pdf");
              stamper = new PdfStamper(readerRead, tempStream);

              AcroFields fields5A = stamper.AcroFields;
              // Shared font registered on the circuit copy.
              fields5A.AddSubstitutionFont(baseFont);

              // set form 'semantics'
              Clase_5A clase = Persistencia.Circuitos5A[i].Lista5A[0];

              // The total stays 0 for an unrecognised mode. Símplex excludes repeaters, while
              // Semidúplex and Fullduplex include them.
              int totalEstaciones = 0;
              string elegimosModoOperacion = string.Empty;
              // With 3 portables, 3 mobiles, 2 fixed stations and 1 repeater, Símplex gives 8 and
              // the other two modes give 9. int.Parse throws on non-numeric counts.
              if (clase.ModoOperacion == "Símplex")
              {
                elegimosModoOperacion = "SIM";
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas);
              }

              if (clase.ModoOperacion == "Semidúplex")
              {
                elegimosModoOperacion = "SEM";
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas) + int.Parse(clase.NRepetidoras);
              }

              if (clase.ModoOperacion == "Fullduplex")
              {
                elegimosModoOperacion = "FULL";
                totalEstaciones = int.Parse(clase.NPortatiles) + int.Parse(clase.NMoviles) + int.Parse(clase.NFijas) + int.Parse(clase.NRepetidoras);
              }

              // N de Circuito
              fields5A.SetField("No CIRCUITO", clase.NCircuito);
              fields5A.SetField("BANDA DE FRECUENCIAS", clase.BandaFrecuencia);
              fields5A.SetField("RANGO EN LA BANDA REQUERIDA", clase.BandaTX);
              fields5A.SetField("NFRECUENCIASPORCIRCUITO", clase.BandaRx);
              fields5A.SetField("PROVINCIAS", clase.Provincia);
              fields5A.SetField("CIUDADES", clase.Ciudad);
              fields5A.SetField("MODODEOPERACION", elegimosModoOperacion);
              fields5A.SetField("6 POTENCIA DE SALIDA Watts", clase.PotenciaSalida);
              fields5A.SetField("8 CLASE DE EMISIÓN", clase.ClaseEmision);
              fields5A.SetField("No DE ESTACIONES REPETIDORAS", clase.NRepetidoras);
              fields5A.SetField("No DE ESTACIONES FIJAS", clase.NFijas);
              fields5A.SetField("No DE ESTACIONES MOVILES", clase.NMoviles);
              fields5A.SetField("No DE ESTACIONES PORTATILES", clase.NPortatiles);
              fields5A.SetField("No TOTAL DE ESTACIONES", totalEstaciones.ToString(CultureInfo.InvariantCulture));

              // Tabla Repetidoras
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaRepetidoras5A.Count; j++)
              {
                Repetidoras_5A clase5ARepetidoras = Persistencia.Circuitos5A[i].ListaRepetidoras5A[j];
                // Repeater rows are indexed from 0, as in PdfForm5A.
                fields5A.SetField("INDICATIVO, Row " + j, clase5ARepetidoras.IndicativoRepetidora);
                fields5A.SetField("AC A,M,I,E, Row " + j, clase5ARepetidoras.AcRepetidora);
                fields5A.SetField("ESTRUCTURA ASOCIADA, Row " + j, clase5ARepetidoras.EstructuraAsociadaRepetidora);
                fields5A.SetField("ANTENA S ASOCIADAS, Row " + j, clase5ARepetidoras.AntenaAsociadaRepetidora1);
                fields5A.SetField("ANTENA S ASOCIADAS, Row 1_" + j, clase5ARepetidoras.AntenaAsociadaRepetidora2);
                fields5A.SetField("ALTURA EFECTIVA DE ANTENA m, Row " + j, clase5ARepetidoras.AlturaAntenaRepetidora);
                fields5A.SetField("EQUIPO UTILIZADO, Row " + j, clase5ARepetidoras.EquipoUtilizadoRepetidora);
              }

              // Tabla Fijas
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaFijas5A.Count; j++)
              {
                Fijas_5A clase5AFijas = Persistencia.Circuitos5A[i].ListaFijas5A[j];
                // Fixed-station rows are indexed from 0.
                fields5A.SetField("INDICATIVO, Fijas " + j, clase5AFijas.IndicativoFija);
                fields5A.SetField("AC A,M,I,E, Fijas " + j, clase5AFijas.AcFija);
                fields5A.SetField("ESTRUCTURA ASOCIADA, Fijas " + j, clase5AFijas.EstructuraAsociadaFija);
                fields5A.SetField("ANTENA S ASOCIADAS, Fijas " + j, clase5AFijas.AntenaAsociadaFija1);
                fields5A.SetField("ANTENA S ASOCIADAS2, Fijas " + j, clase5AFijas.AntenaAsociadaFija2);
                fields5A.SetField("EQUIPO UTILIZADO, Fijas " + j, clase5AFijas.EquipoUtilizadoFija);
              }

              // Tabla Moviles
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaMoviles5A.Count; j++)
              {
                Moviles_5A clase5AMoviles = Persistencia.Circuitos5A[i].ListaMoviles5A[j];
                // Mobile rows hold three columns.
                fields5A.SetField("INDICATIVO, Moviles " + j, clase5AMoviles.IndicativoMovil);
                fields5A.SetField("AC A,M,I,E, Moviles " + j, clase5AMoviles.AcMovil);
                fields5A.SetField("EQUIPO UTILIZADO, Moviles " + j, clase5AMoviles.EquipoUtilizadoMovil);
              }

              // Tabla Portatiles
              for (int j = 0; j < Persistencia.Circuitos5A[i].ListaPortatiles5A.Count; j++)
              {
                Portatiles_5A clase5APortatiles = Persistencia.Circuitos5A[i].ListaPortatiles5A[j];
                // Portable rows hold three columns.
                fields5A.SetField("INDICATIVO, Portatiles " + j, clase5APortatiles.IndicativoPortatil);
                fields5A.SetField("AC A,M,I,E, Portatiles " + j, clase5APortatiles.AcPortatil);
                fields5A.SetField("EQUIPO UTILIZADO, Portatiles " + j, clase5APortatiles.EquipoUtilizadoPortatil);
              }

              // Circuit copy flattened before merging.
              stamper.FormFlattening = true;
              stamper.FreeTextFlattening = true;
              stamper.Writer.CloseStream = false;
              stamper.Close();
              readerRead.Close();
              // Circuit copy reread.
              reader = new PdfReader(tempStream.ToArray());

              // Circuit pages follow the equipment pages.
              for (int j = 1; j <= reader.NumberOfPages; j++)
              {
                copy.AddPage(copy.GetImportedPage(reader, j));
              }
            }

            // insertar formulario 15A
            tempStream = new MemoryStream();
            // Exposure forms are optional. Without them, a message is shown and the file is still
            // completed.
            if (Persistencia.Lista15A.Count != 0)
            {
              for (int j = 0; j < Persistencia.Lista15A.Count; j++)
              {
                tempStream = new MemoryStream();
                // Exposure template opened fresh for each record.
                readerRead = new PdfReader((System.Environment.CurrentDirectory.Contains("\\bin") ? @"..\..\" : "") + @"Templates\Formulario_RC-15A.pdf");
                stamper = new PdfStamper(readerRead, tempStream);

                AcroFields fields15A = stamper.AcroFields;
                fields15A.AddSubstitutionFont(baseFont);

                // set form 'semantics'

                Clase15A clase15A = Persistencia.Lista15A[j];
                // Long date in the current culture, local to this loop.
                string fecha = DateTime.Today.ToString("D");
                try
                {
                  // 1B company data is written first, if any exists.
                  if (Persistencia.Lista1B.Count != 0)
                  {
                    Clase_1B lista1B = Persistencia.Lista1B[0];
                    fields15A.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1B[0].NombreEmpresa);
                    fields15A.SetField("DIRECCIÓN", Persistencia.Lista1B[0].DireccionEmpresa);
                    fields15A.SetField("NOMBRE", lista1B.NombresRepresentanteLegal + " " + lista1B.ApellidoPaternoRepresentanteLegal);
                  }

                  // 1A data follows and overwrites the 1B values. The guard guarantees 1A exists
                  // here.
                  if (Persistencia.Lista1A.Count != 0)
                  {
                    Clase_1A lista1A = Persistencia.Lista1A[0];
                    fields15A.SetField("NOMBRE DE LA EMPRESA", Persistencia.Lista1A[0].NombreEmpresa);
                    fields15A.SetField("DIRECCIÓN", Persistencia.Lista1A[0].DireccionEmpresa);
                    fields15A.SetField("NOMBRE", lista1A.NombresRepresentanteLegal + " " + lista1A.ApellidoPaternoRepresentanteLegal);
                  }
                }
                catch (Exception ex)
                {
                  Console.WriteLine("Exception: {0}", ex.ToString());
                  MessageBox.Show("Ingrese todo la información del Formulario Legal");
                }

                // The exposure record's own fields are written after the company block.
                fields15A.SetField("PROVINCIA", clase15A.Provincia);
                fields15A.SetField("CIUDAD", clase15A.Ciudad);
                fields15A.SetField("LOCALIDAD", clase15A.Localidad);
                fields15A.SetField("LATITUD", clase15A.Latitud);
                fields15A.SetField("LONGITUD", clase15A.Longitud);
                fields15A.SetField("FRECUENCIAS MHz", clase15A.Frecuencia);
                fields15A.SetField("Slím OCUPACIONAL Wm2", clase15A.SlimOcupacional);
                fields15A.SetField("Slím POBLACIONAL Wm2", clase15A.SlimPoblacional);
                fields15A.SetField("Altura h m", clase15A.Altura);
                fields15A.SetField("VALOR CALCULADO PARA R m, 2 m", clase15A.R2);
                fields15A.SetField("VALOR CALCULADO PARA R m, 5 m", clase15A.R5);
                fields15A.SetField("VALOR CALCULADO PARA R m, 10 m", clase15A.R10);
                fields15A.SetField("VALOR CALCULADO PARA R m, 20 m", clase15A.R20);
                fields15A.SetField("VALOR CALCULADO PARA R m, 50 m", clase15A.R50);
                fields15A.SetField("POTENCIA MAXIMA DEL EQUIPO W, Row 1", clase15A.PotenciaMax);
                fields15A.SetField("GANACIA MAXIMA DE LA ANTENA, Row 1", clase15A.GanaciaMax);
                fields15A.SetField("VALOR DE PIRE W, Row 1", clase15A.Pire);
                fields15A.SetField("VALOR DE p * R2, 2 m", clase15A.P2);
                fields15A.SetField("VALOR DE p * R2, 5 m", clase15A.P5);
                fields15A.SetField("VALOR DE p * R2, 10 m", clase15A.P10);
                fields15A.SetField("VALOR DE p * R2, 20 m", clase15A.P20);
                fields15A.SetField("VALOR DE p * R2, 50 m", clase15A.P50);
                fields15A.SetField("VALOR DE Slím Wm2, 2 m", clase15A.Slim2);
                fields15A.SetField("VALOR DE Slím Wm2, 5 m", clase15A.Slim5);
                fields15A.SetField("VALOR DE Slím Wm2, 10 m", clase15A.Slim10);
                fields15A.SetField("VALOR DE Slím Wm2, 20 m", clase15A.Slim20);
                fields15A.SetField("VALOR DE Slím Wm2, 50 m", clase15A.Slim50);
                fields15A.SetField("FECHA", fecha);
                fields15A.SetField("FECHA_2", fecha);

                // Exposure copy flattened before merging.
                stamper.FormFlattening = true;
                stamper.FreeTextFlattening = true;
                stamper.Writer.CloseStream = false;
                stamper.Close();
                readerRead.Close();
                // Exposure copy reread.
                reader = new PdfReader(tempStream.ToArray());

                // Exposure pages close the merged file.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                  copy.AddPage(copy.GetImportedPage(reader, i));
                }
              }
            }
            else
            {
              // No exposure pages; the rest of the file is still written.
              MessageBox.Show("Genere el Formulario FO-DRE-16");
            }

            // Non-null because the legal page always created a reader.
            reader.Close();
            tempStream.Dispose();
            // Completes the merged document.
            document.Close();
            // Closes the output file inside the using block.
            ms.Close();
          }
        }
      }
      else
      {
        // Shown when any required list is empty. No file is created.
        MessageBox.Show("Ingrese información en todos los Formularios y genere el FO-DRE-16");
      }
    }
  }
}
