using System;
using System.Collections.Generic;
using System.Linq;
using App_Escritorio;
using System.Xml;
using System.Windows;
using System.Globalization;


namespace App_Escritorio.Clases
{
    /// <summary>
    /// Holds no state except the output path, so a call's output depends only on what earlier steps
    /// stored in Persistencia. Calling it twice with the same path and data rewrites the same file.
    /// </summary>
    class XML_MT
    {
        /// <summary>
        /// Path of the file being written; it is set at the start of each call and used only to
        /// open the writer.
        /// </summary>
        private string _mStrFileName;

        /// <summary>
        /// Impresion de un xml para una MONITORING YTRANSMITTER
        /// </summary>
        /// <param name="path"></param>
        /// <param name="cir"></param>
        public void ImprimirFijoMovil(string path, int cir)
        {
            // One-based circuit number written later into AP_COMMENT_INTERN. cir itself stays
            // zero-based and indexes CircuitosIds5A and Circuitos5A, so cir = 0 yields "1".
            int numeroCircuito = cir+1;
            _mStrFileName = path;
            // Opening with a file name creates the file or overwrites an existing one. The null
            // encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute out of the
            // XML declaration. The writer stays open until the final Close, so an exception thrown
            // before that point leaves a partly written file behind.
            XmlTextWriter xtwWriter = new XmlTextWriter(_mStrFileName, null);
            // One helper instance is reused for deduplicating the lists, for the category and
            // structure lookups, and for the text conversions applied to numbers further down.
            Funciones funcion = new Funciones();
            //la lista de repetidoras y fijas son los mismos parametros que se guardan en la lista de equipment, por esta razón le agrego a esa lista
            #region declaration
            List<Clase_3A> lis3ad = new List<Clase_3A>();           
            List<Clase_2A> lis2ad = new List<Clase_2A>();
            // The deduplicated antenna list drives only the EQUIP_ANTENNA section; the
            // antenna-configuration loop further down walks the full Persistencia.Lista3A instead.
            lis3ad = funcion.RemoveDuplicates(Persistencia.Lista3A);
            // lis2ad feeds only SITE_DATA; the per-site ADDRESS and TEC_COMP_SITE loops read
            // Persistencia.Lista2A directly, so the two can differ when this list is filtered.
            lis2ad = funcion.RemoveEstructures(Persistencia.Lista2A);
            // Nothing returned by this call is kept here; the equipment loops below read
            // Persistencia.Lista4A directly.
            funcion.RemoveEquipments(Persistencia.Lista4A);
            // The station entries are split once into two groups so that the physical-equipment,
            // site and service-class sections can treat fixed infrastructure and terminals
            // differently.
            List<IdsMT> idsrepetidoras = new List<IdsMT>();
            List<IdsMT> idsmoviles = new List<IdsMT>();  
            #endregion

            #region otherlist
            //lista de ids de repetidoras y de fijas
            foreach (IdsMT ids in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                // Repeaters and fixed stations share one group. An entry whose Tipo_Estacion
                // matches none of the four exact strings falls into neither group, but the
                // sections that iterate the full ListaDatosPorEstacion still see it.
                if (ids.Tipo_Estacion == "REPETIDOR" || ids.Tipo_Estacion == "FIJA")
                {
                    idsrepetidoras.Add(ids);
                }
                //ids de las operadoras, moviles y portables
                if (ids.Tipo_Estacion == "MOVIL" || ids.Tipo_Estacion == "PORTATIL")
                {
                    // Mobiles and portables form the terminal group. The comparisons are exact and
                    // case-sensitive, so "Movil" or "PORTÁTIL" is left out of both groups.
                    idsmoviles.Add(ids);
                }
            }
            #endregion
            //inicio de la escritura del xml
            xtwWriter.Formatting = Formatting.Indented;
            // Each nesting level is indented by six spaces in the written file.
            xtwWriter.Indentation = 6;
            // Namespace handling is off, which fits the empty prefix and empty namespace passed to
            // every WriteStartElement call in this method.
            xtwWriter.Namespaces = false;
            //comienzo del xml
			xtwWriter.WriteStartDocument();
			// Root element; it stays open through every section and is closed by the last
			// WriteEndElement before Flush.
			xtwWriter.WriteStartElement("", "SPECTRAPLUS", "");
			//comienzo de la tabla ADRESS
			xtwWriter.WriteStartElement("", "ADDRESS", "");
			// The first ADDRESS block describes the licensee from Lista1A[0]. Its AD_ID is the
			// same IdConsecionario later written as LICENCE/AD_AD_ID, which links the two records.
			xtwWriter.WriteStartElement("", "AD_ID", "");
			// Lista1A[0] is read throughout the method. An empty Lista1A makes this first access
			// throw ArgumentOutOfRangeException after the file has already been created.
			xtwWriter.WriteString(Persistencia.Lista1A[0].IdConsecionario);
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_CRDATE", "");
			// Creation and last-write stamps here and in every later section are fixed literals,
			// not the current time, so each generated file carries the same values.
			xtwWriter.WriteString("2013-04-06T11:48:38-05:00");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_LWRDATE", "");
			xtwWriter.WriteString("2013-07-27T11:11:56-05:00");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_COMPANY", "");
			// Name, street, city and province are upper-cased with ToUpper, which follows the
			// current culture and throws NullReferenceException when the stored field is null.
			xtwWriter.WriteString((Persistencia.Lista1A[0].NombreEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_STREET", "");
			xtwWriter.WriteString((Persistencia.Lista1A[0].DireccionEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_CITY", "");
			xtwWriter.WriteString((Persistencia.Lista1A[0].CiudadEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_COUNTY", "");
			xtwWriter.WriteString((Persistencia.Lista1A[0].ProvinciaEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_DISTRICT", "");
			// CiudadEmpresa fills AD_CITY, AD_DISTRICT and AD_SUBURB alike; only AD_COUNTY takes
			// the province.
			xtwWriter.WriteString((Persistencia.Lista1A[0].CiudadEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_SUBURB", "");
			xtwWriter.WriteString((Persistencia.Lista1A[0].CiudadEmpresa).ToUpper());
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_PHONE", "");
			// Phone, e-mail, manager number and tax number are written exactly as stored, without
			// upper-casing.
			xtwWriter.WriteString(Persistencia.Lista1A[0].TelefonoEmpresa);
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_E_MAIL", "");
			xtwWriter.WriteString(Persistencia.Lista1A[0].MailRepresentante);
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_TYPE", "");
			// AD_TYPE is "L" here, whereas each per-site ADDRESS written further down uses "S".
			xtwWriter.WriteString("L");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_MAN_NUMBER", "");
			xtwWriter.WriteString(Persistencia.Lista1A[0].AdManNumber);
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_IS_ARCHIVE", "");
			xtwWriter.WriteString("N");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_TAX_ADMIN_NUM", "");
			xtwWriter.WriteString(Persistencia.Lista1A[0].Ruc);
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_CAT1", "");
			xtwWriter.WriteString("JUR");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_DATA_PRIVACY", "");
			xtwWriter.WriteString("0");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_UPDATE_STATUS", "");
			xtwWriter.WriteString("A");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_MORSE", "");
			xtwWriter.WriteString("0");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_USE_SIGNATURE", "");
			xtwWriter.WriteString("0");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AD_USE_STAMP", "");
			xtwWriter.WriteString("0");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
			// Every record in the document ends with ACD_ACD_ID holding this same literal, so a
			// change to it has to be repeated in each section.
			xtwWriter.WriteString("1989");
			xtwWriter.WriteEndElement();
			// Closes the licensee ADDRESS. Each WriteEndElement closes the innermost open element,
			// so the start and end calls must stay balanced for the nesting to come out right.
			xtwWriter.WriteEndElement();

            #region ADDRESS REPETIDORAS Y FIJAS
            //CIRCUITO UNICO REPETIDORA
			List<string> lestructuraid = new List<string>();
            // Collects the Estructura code of every station entry in the circuit and reuses the
            // list later for SITE_DATA; entries with a null Estructura contribute nothing.
            foreach (IdsMT idsm in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                //aha es repetidora o fija
                if (idsm.Estructura != null)
                {
                    // Mobiles and portables are included too, so any station type that carries an
                    // Estructura gets a site address and site data.
                    lestructuraid.Add(idsm.Estructura);
                }
            }
            //aha cada repetidora es una estructura nueva
            string estructuraAnterior = "";
            // Distinct drops repeated codes, and estructuraAnterior then stops a second Lista2A
            // record with the same RegistroEstructura from being written. For codes A and B, with
            // Lista2A holding records A, A, B, the output has one ADDRESS for A and one for B.
            foreach (string s in lestructuraid.Distinct())
            {
                // Linear scan of the full Lista2A for each code, so the work grows with codes
                // times structures; a code that matches no record produces no ADDRESS.
                foreach (Clase_2A c in Persistencia.Lista2A)
                {
                    //comprobar en que posición estaban
                    if (c.RegistroEstructura == s && s != estructuraAnterior)
                    {
                        // Set before writing, so the remaining Lista2A records with the same code
                        // are skipped in this pass.
                        estructuraAnterior = s;
                        xtwWriter.WriteStartElement("", "ADDRESS", "");
                        xtwWriter.WriteStartElement("", "AD_ID", "");
                        // The site address uses IdEstructura as its AD_ID and SidId as SID_SID_ID.
                        // SidId is the value the SITE_DATA record for the same structure writes as
                        // SID_ID.
                        xtwWriter.WriteString(c.IdEstructura);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_SID_ID", "");
                        xtwWriter.WriteString(c.SidId);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_CRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-27T11:12:41-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_COMPANY", "");
                        // Unlike in the licensee block, the company name is written here without
                        // upper-casing.
                        xtwWriter.WriteString(Persistencia.Lista1A[0].NombreEmpresa);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_STREET", "");
                        // Localidad becomes the street, and Parroquia fills both AD_CITY and
                        // AD_SUBURB. A null value in Localidad, Parroquia, Provincia or Canton
                        // stops the method with NullReferenceException.
                        xtwWriter.WriteString(c.Localidad.ToUpper());
                        xtwWriter.WriteEndElement(); 
                        xtwWriter.WriteStartElement("", "AD_CITY", "");
                        xtwWriter.WriteString(c.Parroquia.ToUpper());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_COUNTY", "");
                        xtwWriter.WriteString(c.Provincia.ToUpper());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_DISTRICT", "");
                        xtwWriter.WriteString(c.Canton.ToUpper());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_SUBURB", "");
                        xtwWriter.WriteString(c.Parroquia.ToUpper());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_TYPE", "");
                        // Each site address has type "S". Unlike the licensee block, it carries
                        // AD_DELIVERY_TYPE but no phone, e-mail or tax number.
                        xtwWriter.WriteString("S");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_IS_ARCHIVE", "");
                        xtwWriter.WriteString("N");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_DATA_PRIVACY", "");
                        xtwWriter.WriteString("0");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_DELIVERY_TYPE", "");
                        xtwWriter.WriteString("1");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_MORSE", "");
                        xtwWriter.WriteString("0");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_USE_SIGNATURE", "");
                        xtwWriter.WriteString("0");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_USE_STAMP", "");
                        xtwWriter.WriteString("0");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteEndElement();
                    }
                }  
            }
            #endregion
            #region APLICATION
            //escritura en el xml de los datos de la tabla APLICATION
            xtwWriter.WriteStartElement("", "APPLICATION", "");
            // The APPLICATION record uses fixed literals for its own id and for its licence and
            // service ids. The same id literal reappears as AP_AP_ID in EQUIPMENT, TEC_COMP_COMMON
            // and TEC_COMP_SITE and as LI_ID in LICENCE, so all of them must change together.
            xtwWriter.WriteStartElement("", "AP_ID", "");
            xtwWriter.WriteString("22586");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "SV_SV_ID", "");
            //id del tipo de servicio es de radb 
            xtwWriter.WriteString("3");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "SS_SS_ID", "");
            //id del subtipo de servicio es fac
            xtwWriter.WriteString("302");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "LI_LI_ID", "");
            //het ide de la id de la licencia
            xtwWriter.WriteString("22586");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AP_NAME", "");
            //el mismo id que el de la aplicacion
            xtwWriter.WriteString("0022586");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AP_ID_SRC_EXTERN", "");
            xtwWriter.WriteString("AVIS");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AP_VERSION_SUB", "");
            //version de la aplicacion
            xtwWriter.WriteString("AVIS");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AP_REQUEST_TYPE", "");
            //tipo de solicitud
            xtwWriter.WriteString("N");
            xtwWriter.WriteEndElement();
            //parte del codigo del tramite 
            if (Persistencia.Lista1A[0].NumeroTramite != null && Persistencia.Lista1A[0].NumeroTramite != "")
            {
                // AP_REF_NUMBER is optional: when NumeroTramite is null or empty the element is
                // left out entirely rather than written empty.
                xtwWriter.WriteStartElement("", "AP_REF_NUMBER", "");
                xtwWriter.WriteString(Persistencia.Lista1A[0].NumeroTramite);
                xtwWriter.WriteEndElement();
            }
            // Maps the request object to AP_CATEGORY by exact string match: "Concesión" gives "6",
            // "Renovación" gives "2" and "Frecuencias Temporales" gives "1". Any other value,
            // including null or a spelling without the accent, keeps the empty string, and
            // AP_CATEGORY is then written with no text.
            string accion = string.Empty;
            if (Persistencia.Lista1A[0].ObjetoSolicitud == "Concesión")
            {
                accion = "6";
            }
            if (Persistencia.Lista1A[0].ObjetoSolicitud == "Renovación")
            {
                accion = "2";
            }
            if (Persistencia.Lista1A[0].ObjetoSolicitud == "Frecuencias Temporales")
            {
                accion = "1";
            }
            xtwWriter.WriteStartElement("", "AP_CATEGORY", "");
            //ocasiones especiales 
            xtwWriter.WriteString(accion);
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AP_COMMENT_INTERN", "");
            // Carries the one-based circuit number computed at the top; for example, cir = 2
            // writes "3".
            xtwWriter.WriteString(numeroCircuito.ToString());
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
            xtwWriter.WriteString("1989");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteEndElement();
            #endregion

            #region EQUIPMENT ANTENNA
            // Writes one EQUIP_ANTENNA per antenna in the deduplicated list, in list order. The
            // Count() call is the LINQ extension, which for a List reads its Count property.
            for (int j = 0; j < lis3ad.Count(); j++)
            {
                // Ganancia is split on single spaces into value and unit. "3,0 dbd" splits into
                // ["3,0", "dbd"], giving EAN_GAIN "3.0" and EAN_REF_ANT "E"; "2.15 dbi" gives
                // "2.15" and "I". A null Ganancia throws before any element of this antenna is
                // written.
                string[] ganancias = lis3ad[j].Ganancia.Split(' ');
                //escritura en el xml de los datos de la tabla EQUIPMENT ANTENNA
                xtwWriter.WriteStartElement("", "EQUIP_ANTENNA", "");
                xtwWriter.WriteStartElement("", "EAN_ID", "");
                // EAN_ID comes from IdMarca. EQUIP_ANTENNA_CONFIG points at antennas through
                // EAN_EAN_ID, which it takes from the station entry's Ean_id rather than from this
                // list.
                xtwWriter.WriteString(lis3ad[j].IdMarca);
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_CRDATE", "");
                xtwWriter.WriteString("2013-07-13T14:46:54-05:00");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_LWRDATE", "");
                xtwWriter.WriteString("2013-07-23T09:08:22-05:00");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_NAME", "");
                xtwWriter.WriteString(lis3ad[j].Modelo);
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_TYPE", "");
                // The antenna type is upper-cased, so a null Tipo throws NullReferenceException
                // here.
                xtwWriter.WriteString(lis3ad[j].Tipo.ToUpper());
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_GAIN", "");
                // Only commas are turned into dots. A Ganancia with no space keeps its whole text
                // as the gain.
                xtwWriter.WriteString(ganancias[0].Replace(",", "."));
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_MANUFACTURE", "");
                xtwWriter.WriteString(lis3ad[j].Marca);
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_IS_ARCHIVE", "");
                xtwWriter.WriteString("N");
                xtwWriter.WriteEndElement();
                // With no unit part, reading ganancias[1] throws IndexOutOfRangeException; the
                // empty catch absorbs it, and the antenna is written without EAN_REF_ANT. A unit
                // that is not exactly the lowercase "dbi" or "dbd", such as "dBi", also leaves the
                // element out.
                try
                {
                    if (ganancias[1] == "dbi")
                    {
                        xtwWriter.WriteStartElement("", "EAN_REF_ANT", "");
                        xtwWriter.WriteString("I");
                        xtwWriter.WriteEndElement();
                    }
                    if (ganancias[1] == "dbd")
                    {
                        xtwWriter.WriteStartElement("", "EAN_REF_ANT", "");
                        xtwWriter.WriteString("E");
                        xtwWriter.WriteEndElement();
                    }
                }
                catch (Exception)
                {
                }

                xtwWriter.WriteStartElement("", "EAN_POL", "");
                // Takes the first character of the polarisation, so "Vertical" becomes "V"; an
                // empty Polarizacion makes Substring throw ArgumentOutOfRangeException.
                xtwWriter.WriteString(lis3ad[j].Polarizacion.Substring(0, 1));
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_AN_ELEV", "");
                xtwWriter.WriteString("0");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_COMMENT", "");
                xtwWriter.WriteString("REF");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "EAN_ANT_IDENT", "");
                // The antenna identifier is written exactly as stored.
                xtwWriter.WriteString(lis3ad[j].EanIdent);
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                xtwWriter.WriteString("1989");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteEndElement();
            }
            #endregion

            #region EQUIPMENT ANTENNA CONFIG
            // Counts the antenna configurations written across all stations. Its value matters
            // only while it is 1, which limits EAC_AN_H_EFF to the first match written in the
            // circuit.
            int contara = 1;
            // Pairs every station entry with every antenna in the full Persistencia.Lista3A by
            // code. An entry whose Antena matches two antenna records therefore yields two
            // configurations.
            foreach (IdsMT idss in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                foreach (Clase_3A antena in Persistencia.Lista3A)
                {
                    // Entries with a null Eac_id are skipped even when their antenna code matches.
                    if (idss.Eac_id != null && idss.Antena == antena.Codigo)
                    {
                        xtwWriter.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");
                        xtwWriter.WriteStartElement("", "EAC_ID", "");
                        // Eac_id and Eq_id come from the station entry; EQ_EQ_ID ties the
                        // configuration to the EQUIPMENT record with the same Eq_id.
                        xtwWriter.WriteString(idss.Eac_id);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                        xtwWriter.WriteString(idss.Eq_id);
                        xtwWriter.WriteEndElement();                  
                        // An entry carrying this Eac_id literal gets a fixed EAN_EAN_ID literal
                        // instead of its own Ean_id, and a second configuration is appended after
                        // this one. That same EAN literal is what the TEC_COMP_SITE section tests
                        // before writing TCS_MMSI.
                        if (idss.Eac_id == "2392")
                        {                            
                            xtwWriter.WriteStartElement("", "EAN_EAN_ID", "");
                            xtwWriter.WriteString("2391");
                            xtwWriter.WriteEndElement();
                        } 
                        else
                        {
                            xtwWriter.WriteStartElement("", "EAN_EAN_ID", "");
                            xtwWriter.WriteString(idss.Ean_id);
                            xtwWriter.WriteEndElement();
                        }                        
                        xtwWriter.WriteStartElement("", "EAC_CRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:53:23-05:00 ");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EAC_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:53:24-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EAC_AN_H", "");
                        // Antenna height, with commas turned into dots; a null Altura throws here.
                        xtwWriter.WriteString(antena.Altura.Replace(",", "."));
                        xtwWriter.WriteEndElement();
                        //antes se pregunta si hay estaciones repetidoras en el circuito 
                        if (contara == 1 && Persistencia.Circuitos5A[cir].ListaRepetidoras5A.Count != 0)
                        {
                            // Reached only for the first match and only when ListaRepetidoras5A is
                            // non-empty; the first repeater's antenna height is used. An empty
                            // height falls back to the literal "200". When the circuit has no
                            // repeaters, no configuration carries EAC_AN_H_EFF.
                            if (Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora != "")
                            {
                                xtwWriter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                //altura efectiva de la TX
                                xtwWriter.WriteString(Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora.Replace(",", "."));
                                xtwWriter.WriteEndElement();
                            }
                            else
                            {
                                xtwWriter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                xtwWriter.WriteString("200");
                                xtwWriter.WriteEndElement();                            
                            }                             
                        } xtwWriter.WriteStartElement("", "EAC_AN_POL", "");
                        // EAC_AN_POL follows the same first-letter rule as EAN_POL and throws in
                        // the same way on an empty value.
                        xtwWriter.WriteString(antena.Polarizacion.Substring(0, 1));
                        xtwWriter.WriteEndElement();
                        // Azimuth and elevation are optional. They are compared with string.Empty,
                        // so an empty value leaves the element out, while a null value passes the
                        // test and is handed to ReemplazarComas.
                        if (antena.Azimut != string.Empty)
                        {
                            xtwWriter.WriteStartElement("", "EAC_AN_AZI", "");
                            xtwWriter.WriteString(funcion.ReemplazarComas(antena.Azimut));
                            xtwWriter.WriteEndElement();
                        }
                        if (antena.Angulo != string.Empty)
                        {
                            xtwWriter.WriteStartElement("", "EAC_AN_ELEV", "");
                            xtwWriter.WriteString(funcion.ReemplazarComas(antena.Angulo));
                            xtwWriter.WriteEndElement();
                        }
                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement();  
                        xtwWriter.WriteEndElement();
                        //si la estacion que se esta escribiendo, tiene antenas diferentes (portatil) escribe la segunda antena en el xml
                        if (idss.Eac_id == "2392")
                        {
                            // Second configuration for the same station. It is built from fixed id
                            // literals plus this antenna's height, polarisation, azimuth and
                            // elevation. Its EQ_EQ_ID literal is the same one used by the extra
                            // EQUIPMENT, EQUIP_FREQ_LIST and EQUIP_RECEIVER records, so all four
                            // must change together.
                            xtwWriter.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");
                            xtwWriter.WriteStartElement("", "EAC_ID", "");
                            xtwWriter.WriteString("2396");                        
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                            xtwWriter.WriteString("2397");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EAN_EAN_ID", "");
                            xtwWriter.WriteString("2391");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EAC_CRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:53:23-05:00 ");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EAC_LWRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:53:24-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EAC_AN_H", "");
                            xtwWriter.WriteString(antena.Altura.Replace(",", "."));
                            xtwWriter.WriteEndElement();
                            //si hay estaciones repetidoras en el circuito 
                            if (contara == 1 && Persistencia.Circuitos5A[cir].ListaRepetidoras5A.Count != 0)
                            {
                                // No fallback applies here: an empty repeater height is written as
                                // an empty element. The condition is the same as for the main
                                // configuration.
                                xtwWriter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                xtwWriter.WriteString(Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora.Replace(",", "."));
                                xtwWriter.WriteEndElement();                            
                            } 
                            xtwWriter.WriteStartElement("", "EAC_AN_POL", "");
                            xtwWriter.WriteString(antena.Polarizacion.Substring(0, 1));
                            xtwWriter.WriteEndElement();
                            if (antena.Azimut != string.Empty)
                            {
                                xtwWriter.WriteStartElement("", "EAC_AN_AZI", "");
                                xtwWriter.WriteString(funcion.ReemplazarComas(antena.Azimut));
                                xtwWriter.WriteEndElement();
                            }
                            if (antena.Angulo != string.Empty)
                            {
                                xtwWriter.WriteStartElement("", "EAC_AN_ELEV", "");
                                xtwWriter.WriteString(funcion.ReemplazarComas(antena.Angulo));
                                xtwWriter.WriteEndElement();
                            }
                            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                            xtwWriter.WriteString("1989");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteEndElement();                            
                        }
                        // Incremented once per station-antenna match, after both configurations of
                        // a doubled entry. The first match therefore gets EAC_AN_H_EFF on both of
                        // its configurations, and later matches never get it.
                        contara++;
                    }
                }
            }
            #endregion

            #region EQUIP EMI
            // Remembers the last Eqe_id written. Consecutive entries sharing an emission id, and
            // several Lista4A records with the same NEquipo, yield one EQUIP_EMI. A repeat
            // separated by another id is written again: ids E1, E1, E2, E1 give E1, E2, E1.
            string ultimaEmision = "";
            foreach (IdsMT idsr in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                foreach (Clase_4A equipo in Persistencia.Lista4A)
                {
                    //asociar el equipo con sus emisiones
                    if (idsr.Eqe_id != null && idsr.Equipo == equipo.NEquipo && ultimaEmision!=idsr.Eqe_id)
                    {
                        ultimaEmision = idsr.Eqe_id;
                        //escritura en el xml de los datos de la tabla EQUIP EMI
                        xtwWriter.WriteStartElement("", "EQUIP_EMI", "");
                        xtwWriter.WriteStartElement("", "EQE_ID", "");
                        xtwWriter.WriteString(ultimaEmision);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                        // EQ_EQ_ID ties the emission to the EQUIPMENT record with the same Eq_id.
                        xtwWriter.WriteString(idsr.Eq_id);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQE_CRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQE_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQE_EMI", "");
                        // Every emission takes the emission class of the circuit's first Lista5A
                        // entry, so all equipment in one circuit shares one class. An empty
                        // Lista5A throws ArgumentOutOfRangeException.
                        xtwWriter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].ClaseEmision);
                        xtwWriter.WriteEndElement();                        
                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement(); 
                        xtwWriter.WriteEndElement();
                    }

                }
            }
            #endregion

            #region EQUIP FREQ LIST
            // Converts the receive band from MHz to Hz. Dots are first changed to commas, and
            // double.Parse reads the text with the thread's current culture, so the result depends
            // on that culture's decimal separator. Under a culture that uses a comma, "146.5"
            // reads as 146.5 and becomes 146500000.
            double _mDoubleFreqRx = double.Parse(Persistencia.Circuitos5A[cir].Lista5A[0].BandaRx.Replace('.', ',')) * 1000000.0;
            // The transmit band goes through the same conversion. A null or non-numeric BandaTX
            // throws here, before any frequency list is written.
            double _mDoubleFreqTx = double.Parse(Persistencia.Circuitos5A[cir].Lista5A[0].BandaTX.Replace('.', ',')) * 1000000.0;
            // Bandwidth is multiplied by 1000 and labelled kHz in the elements below, so
            // AnchuraBanda is taken in MHz; "0.0125" becomes 12.5.
            double _mDoubleAnchBan = (double.Parse(Persistencia.Circuitos5A[cir].Lista5A[0].AnchuraBanda.Replace('.', ',')) * 1000.0) ;
            // Writes one EQUIP_FREQ_LIST per entry with a non-null Efl_id, in entry order, with no
            // duplicate check.
            foreach (IdsMT idsr in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                //se eligen segun lo definido en la funcion de armar ids de arriba
                if (idsr.Efl_id != null)
                {
                    //escritura en el xml de los datos de la tabla EQUIP FREQ LIST
                    xtwWriter.WriteStartElement("", "EQUIP_FREQ_LIST", "");
                    xtwWriter.WriteStartElement("", "EFL_ID", "");
                    // Efl_id and Eq_id come straight from the entry, so the list joins to
                    // EQUIPMENT through EQ_EQ_ID.
                    xtwWriter.WriteString(idsr.Efl_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                    xtwWriter.WriteString(idsr.Eq_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                    xtwWriter.WriteEndElement();
                    // The band written to EFL_FREQ depends on station type and direction. A fixed
                    // station's transmitter entry gets the receive band and its receiver entry
                    // gets the transmit band, the reverse of the repeater mapping below.
                    if (idsr.Tipo_Estacion == "FIJA")
                    {
                        if (idsr.Equip_type == "T")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            xtwWriter.WriteString(_mDoubleFreqRx.ToString());
                            xtwWriter.WriteEndElement();
                        }
                        if (idsr.Equip_type == "R")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            xtwWriter.WriteString(_mDoubleFreqTx.ToString());
                            xtwWriter.WriteEndElement();
                        }
                    }
                    if (idsr.Tipo_Estacion == "REPETIDOR")
                    {
                        if (idsr.Equip_type == "T")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            // For a repeater, a transmitter entry gets the transmit band and a
                            // receiver entry gets the receive band.
                            xtwWriter.WriteString(_mDoubleFreqTx.ToString());
                            xtwWriter.WriteEndElement();
                        }
                        if (idsr.Equip_type == "R")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            xtwWriter.WriteString(_mDoubleFreqRx.ToString());
                            xtwWriter.WriteEndElement();
                        }
                    }
                    if (idsr.Tipo_Estacion == "MOVIL")
                    {
                        if (idsr.Equip_type == "T")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            // Only a MOVIL transmitter entry gets a band here. A MOVIL receiver
                            // entry, any PORTATIL entry, or an unknown Equip_type writes the list
                            // without EFL_FREQ.
                            xtwWriter.WriteString(_mDoubleFreqRx.ToString());
                            xtwWriter.WriteEndElement();
                        }
                    }
                    xtwWriter.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                    xtwWriter.WriteString("MHz");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_FREQ_UNIT", "");
                    xtwWriter.WriteString("M");
                    xtwWriter.WriteEndElement();
                    // Channel spacing and RF bandwidth both carry the same converted bandwidth
                    // value, each with a kHz unit.
                    xtwWriter.WriteStartElement("", "EFL_CHANNEL_SPACE", "");
                    xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_CHANNEL_SPACE_DUNIT", "");
                    xtwWriter.WriteString("kHz");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_OP_HOUR", "");
                    xtwWriter.WriteString("0-24");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_RF_BWIDTH", "");
                    xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EFL_RF_BWIDTH_DUNIT", "");
                    xtwWriter.WriteString("kHz");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteEndElement();

                    #region portatil
                    // An entry with this Efl_id literal gets a second frequency list tied to the
                    // extra equipment literal. That list carries the transmit band only when the
                    // entry is a MOVIL and has no EFL_FREQ otherwise.
                    if (idsr.Efl_id == "2394")
                    {
                        //escritura en el xml de los datos de la tabla EQUIP FREQ LIST
                        xtwWriter.WriteStartElement("", "EQUIP_FREQ_LIST", "");
                        xtwWriter.WriteStartElement("", "EFL_ID", "");
                        // The extra list's EFL_ID and EQ_EQ_ID are literals; the EQ_EQ_ID matches
                        // the extra EQUIPMENT and EQUIP_RECEIVER records.
                        xtwWriter.WriteString("2398");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                        xtwWriter.WriteString("2397");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_CRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        if (idsr.Tipo_Estacion == "MOVIL")
                        {
                            xtwWriter.WriteStartElement("", "EFL_FREQ", "");
                            xtwWriter.WriteString(_mDoubleFreqTx.ToString());
                            xtwWriter.WriteEndElement();
                        }                        
                        xtwWriter.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                        xtwWriter.WriteString("MHz");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_FREQ_UNIT", "");
                        xtwWriter.WriteString("M");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_CHANNEL_SPACE", "");
                        xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_CHANNEL_SPACE_DUNIT", "");
                        xtwWriter.WriteString("kHz");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_OP_HOUR", "");
                        xtwWriter.WriteString("0-24");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_RF_BWIDTH", "");
                        xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "EFL_RF_BWIDTH_DUNIT", "");
                        xtwWriter.WriteString("kHz");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteEndElement();
                    }
                    #endregion portatil
                }
            }
            #endregion

            #region EQUIPMENT
            //escritura en el xml de los datos de la tabla EQUIPMENT
            string ultimoEquipo = "";
            // Writes EQUIPMENT for each station entry whose Eq_id is set and whose Equipo matches
            // a Lista4A record's NEquipo. ultimoEquipo suppresses a record whose Eq_id equals the
            // one just written.
            foreach (IdsMT idsr in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                //busca si el equipo esta en la lista previamente definida
                foreach (Clase_4A equipo in Persistencia.Lista4A)
                {
                    if (idsr.Eq_id != null && idsr.Equipo == equipo.NEquipo)
                    {
                        //busca si ese equipo no ha sido ya escrito del mismo modo que el tcs
                        if (ultimoEquipo != idsr.Eq_id)
                        {
                            ultimoEquipo = idsr.Eq_id;
                            xtwWriter.WriteStartElement("", "EQUIPMENT", "");
                            xtwWriter.WriteStartElement("", "EQ_ID", "");
                            xtwWriter.WriteString(ultimoEquipo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQP_ID", "");
                            // EQP_EQP_ID points to the EQUIP_PHYSICAL record with the same Eqp_id.
                            xtwWriter.WriteString(idsr.Eqp_id);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "AP_AP_ID", "");
                            xtwWriter.WriteString("22586");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_CRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_LWRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                            //aqui hay que ver si es transmisor o receptor pero eso me dice la misma id de las estructuras
                            xtwWriter.WriteString(idsr.Equip_type);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_COMMENT", "");
                            //la potencia del equipo por usado en el xml
                            xtwWriter.WriteString(equipo.Potencia.Replace(",", "."));
                            xtwWriter.WriteEndElement();                            
                            xtwWriter.WriteStartElement("", "EQ_MODULATION", "");
                            // Modulation is written exactly as stored on the matched Lista4A
                            // record.
                            xtwWriter.WriteString(equipo.Modulacion);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_RF_BWIDTH", "");
                            // The same converted bandwidth as in the frequency lists, in kHz.
                            xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_RF_BWIDTH_DUNIT", "");
                            xtwWriter.WriteString("kHz");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_IF_DUNIT", "");
                            xtwWriter.WriteString("Hz");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                            xtwWriter.WriteString("MBit/s");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                            xtwWriter.WriteString("1989");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteEndElement();
                        }
                        #region portatil
                        //crear una repetidora portatil
                        //es algo repetitivo por la misma estructura del xml        
                        if (idsr.Eq_id == "2393")
                        {
                            // The extra equipment record is written for every matching Lista4A
                            // record of an entry with this Eq_id, even when the main record was
                            // suppressed as a repeat. It reuses the entry's Eqp_id and the matched
                            // equipment's power and modulation, with EQ_EQUIP_TYPE fixed to "R".
                            xtwWriter.WriteStartElement("", "EQUIPMENT", "");
                            xtwWriter.WriteStartElement("", "EQ_ID", "");
                            xtwWriter.WriteString("2397");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQP_ID", "");
                            xtwWriter.WriteString(idsr.Eqp_id);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "AP_AP_ID", "");
                            xtwWriter.WriteString("22586");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_CRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_LWRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                            xtwWriter.WriteString("R");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_COMMENT", "");
                            xtwWriter.WriteString(equipo.Potencia.Replace(",", "."));
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_MODULATION", "");
                            xtwWriter.WriteString(equipo.Modulacion);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_RF_BWIDTH", "");
                            xtwWriter.WriteString(_mDoubleAnchBan.ToString());
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_RF_BWIDTH_DUNIT", "");
                            xtwWriter.WriteString("kHz");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_IF_DUNIT", "");
                            xtwWriter.WriteString("Hz");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                            xtwWriter.WriteString("MBit/s");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                            xtwWriter.WriteString("1989");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteEndElement();
                        }  
                        #endregion portatil
                    }
                }
            }
            #endregion

            #region equipment physical
            //escritura en el xml de los datos de la tabla EQUIPMENT
            string ultimoEquipoFisico = "";
            // Physical equipment for repeaters and fixed stations comes first, matched to Lista4A
            // by NEquipo. ultimoEquipoFisico keeps one EQUIP_PHYSICAL per run of equal Eqp_id, so
            // two adjacent entries sharing an Eqp_id produce a single record.
            foreach (IdsMT idsr in idsrepetidoras)
            {
                foreach (Clase_4A equipo in Persistencia.Lista4A)
                {
                    if (idsr.Equipo == equipo.NEquipo)
                    {
                        //comprobar no escribir el mismo PE varias veces
                        if (ultimoEquipoFisico != idsr.Eqp_id)
                        {                                   
                            ultimoEquipoFisico = idsr.Eqp_id;
                            xtwWriter.WriteStartElement("", "EQUIP_PHYSICAL", "");
                            xtwWriter.WriteStartElement("", "EQP_ID", "");
                            xtwWriter.WriteString(ultimoEquipoFisico);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "TCS_TCS_ID", "");
                            // TCS_TCS_ID links this unit to the TEC_COMP_SITE record with the same
                            // Tcs_id.
                            xtwWriter.WriteString(idsr.Tcs_id);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_CRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_LWRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            // The type code comes from the Lista4A record. "Repetidor" gives "RP";
                            // "Fija", "Móvil" or a null Tipo give "FX"; any other text, including
                            // "Portátil" or an empty string, leaves EQP_EQUIP_TYPE empty.
                            string tipo = string.Empty;
                            if (equipo.Tipo == "Repetidor")
                            {
                                tipo = "RP";
                            }
                            if (equipo.Tipo == "Fija" || equipo.Tipo == null || equipo.Tipo == "Móvil")
                            {
                                tipo = "FX";
                            }                         
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                            xtwWriter.WriteString(tipo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                            // Identifier, maker and model are copied from the matched Lista4A
                            // record as stored.
                            xtwWriter.WriteString(equipo.Codigo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_PROD", "");
                            xtwWriter.WriteString(equipo.Marca);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                            xtwWriter.WriteString(equipo.Modelo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                            xtwWriter.WriteString("W");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                            xtwWriter.WriteString("1989");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteEndElement();
                        }
                    }
                }
            }
            // A separate tracker for the terminal loop, so the last repeater's Eqp_id cannot
            // suppress the first terminal unit.
            string ultimoEquipoFisicoMovil = "";
            foreach (IdsMT idsr in idsmoviles)
            {
                foreach(Clase_4A equipo in Persistencia.Lista4A)
                {
                    if (idsr.Equipo == equipo.NEquipo)
                    {
                        //comprobar no escribir el mismo PE varias veces
                        if (ultimoEquipoFisicoMovil != idsr.Eqp_id)
                        {
                            ultimoEquipoFisicoMovil = idsr.Eqp_id;
                            //escritura en el xml de los datos de la tabla EQUIPMENT
                            xtwWriter.WriteStartElement("", "EQUIP_PHYSICAL", "");
                            xtwWriter.WriteStartElement("", "EQP_ID", "");
                            xtwWriter.WriteString(ultimoEquipoFisicoMovil);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "TCS_TCS_ID", "");
                            xtwWriter.WriteString(idsr.Tcs_id);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_CRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_LWRDATE", "");
                            xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                            xtwWriter.WriteEndElement();
                            // The terminal mapping differs from the one above: "Portátil" gives
                            // "PT", "Móvil" gives "MOBILE" and an empty Tipo gives "FX". A null or
                            // any other value leaves the element empty.
                            string tipo = string.Empty;
                            if (equipo.Tipo == "Portátil")
                            {
                                tipo = "PT";
                            }
                            if (equipo.Tipo == "Móvil")
                            {
                                tipo = "MOBILE";
                            }
                            if (equipo.Tipo == "")
                            {
                                tipo = "FX";
                            }
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                            xtwWriter.WriteString(tipo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                            xtwWriter.WriteString(equipo.Codigo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_PROD", "");
                            xtwWriter.WriteString(equipo.Marca);
                            xtwWriter.WriteEndElement();
                            // Only terminal units get EQP_TYPE_APROV_NO, always with the literal
                            // "1".
                            xtwWriter.WriteStartElement("", "EQP_TYPE_APROV_NO", "");
                            xtwWriter.WriteString("1");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                            xtwWriter.WriteString(equipo.Modelo);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                            xtwWriter.WriteString("W");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                            xtwWriter.WriteString("1989");
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteEndElement();
                        }
                    }
                }
            }
            #endregion

            #region EQUIP RECEIVER
            // Walks all station entries. A receiver entry with an Erx_id produces its own
            // EQUIP_RECEIVER, and a transmitter entry with the Etx_id literal tested below adds a
            // receiver bound to the extra equipment.
            foreach (IdsMT ids in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                int contar = 1;
                if (ids.Equip_type == "R" && ids.Erx_id != null)
                {
                    //escritura en el xml de los datos de la tabla EQUIP RECEIVER
                    xtwWriter.WriteStartElement("", "EQUIP_RECEIVER", "");
                    xtwWriter.WriteStartElement("", "ERX_ID", "");
                    // Each receiver entry with an Erx_id is written in entry order, with no
                    // duplicate check.
                    xtwWriter.WriteString(ids.Erx_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                    xtwWriter.WriteString(ids.Eq_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:48:25-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-27T11:23:24-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MPL", "");
                    // Power level and sensitivity are fixed literals with fixed units, shared by
                    // every receiver; no equipment data feeds them.
                    xtwWriter.WriteString("0.00000000000000245");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MPL_DUNIT", "");
                    xtwWriter.WriteString("dBm");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MIN_SENSE", "");
                    xtwWriter.WriteString("0.0010839269140212");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MIN_SENSE_DUNIT", "");
                    xtwWriter.WriteString("uV");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteEndElement();
                }
                #region portatil
                //escritura de un receptor adicional para equipos portatiles
                if (ids.Equip_type == "T" && ids.Etx_id == "2395" && contar == 1)
                {
                    //escritura en el xml de los datos de la tabla EQUIP RECEIVER
                    xtwWriter.WriteStartElement("", "EQUIP_RECEIVER", "");
                    // ERX_ID and EQ_EQ_ID are fixed literals here, matching the extra EQUIPMENT
                    // record. The test reads the entry's Etx_id, so this receiver appears once for
                    // each transmitter entry carrying that id.
                    xtwWriter.WriteStartElement("", "ERX_ID", "");
                    xtwWriter.WriteString("2399");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                    xtwWriter.WriteString("2397");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:48:25-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-27T11:23:24-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MPL", "");
                    xtwWriter.WriteString("0.00000000000000245");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MPL_DUNIT", "");
                    xtwWriter.WriteString("dBm");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MIN_SENSE", "");
                    xtwWriter.WriteString("0.0010839269140212");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ERX_MIN_SENSE_DUNIT", "");
                    xtwWriter.WriteString("uV");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteEndElement();
                    contar++;
                }
                #endregion portatil
            }            
            #endregion

            #region EQUIP TRANCMITTER
            // Writes one EQUIP_TRANSMITTER per transmitter entry with an Etx_id, in entry order,
            // with no duplicate check.
            foreach (IdsMT ids in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                if (ids.Equip_type == "T" && ids.Etx_id != null)
                {
                    //escritura en el xml de los datos de la tabla EQUIP TRANSMITTER
                    xtwWriter.WriteStartElement("", "EQUIP_TRANSMITTER", "");
                    xtwWriter.WriteStartElement("", "ETX_ID", "");
                    xtwWriter.WriteString(ids.Etx_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "EQ_EQ_ID", "");
                    xtwWriter.WriteString(ids.Eq_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ETX_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:48:25-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ETX_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-27T11:23:24-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ETX_POW_TYPE", "");
                    xtwWriter.WriteString("I");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ETX_EQ_OUTPUT", "");
                    // Every transmitter takes the output power of the circuit's first Lista5A
                    // entry, written exactly as stored.
                    xtwWriter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].PotenciaSalida);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ETX_EQ_OUTPUT_DUNIT", "");
                    xtwWriter.WriteString("W");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteEndElement();
                }
            }
            #endregion EQUIP TRANCMITTER

            #region LICENCE
            //escritura en el xml de los datos de la tabla LICENCE
            string frecuencias = funcion.ValorUsoFrecuencias();
            // Both category codes come from Funciones calls that take no circuit index.
            string tipouso = funcion.ValorTipoUsoMt();
            // A single LICENCE record. LI_ID repeats the application literal, and AD_AD_ID points
            // back to the licensee ADDRESS through IdConsecionario.
            xtwWriter.WriteStartElement("", "LICENCE", "");
            xtwWriter.WriteStartElement("", "LI_ID", "");
            xtwWriter.WriteString("22586");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "AD_AD_ID", "");
            xtwWriter.WriteString(Persistencia.Lista1A[0].IdConsecionario);
            xtwWriter.WriteEndElement();
            // LI_REQ_DATE is left out when FechaTramite is null or empty. Otherwise a fixed time
            // and offset suffix is appended to the stored text, so the stored value must be only
            // the date part for the result to form one timestamp.
            if (Persistencia.Lista1A[0].FechaTramite != null && Persistencia.Lista1A[0].FechaTramite != "")
            {
                xtwWriter.WriteStartElement("", "LI_REQ_DATE", "");
                xtwWriter.WriteString(Persistencia.Lista1A[0].FechaTramite + "T12:00:00-05:00");
                xtwWriter.WriteEndElement();
            }            
            xtwWriter.WriteStartElement("", "LI_PAY_CATEGORY", "");
            xtwWriter.WriteString(frecuencias);
            xtwWriter.WriteEndElement();
            xtwWriter.WriteStartElement("", "LI_CAT", "");
            xtwWriter.WriteString(tipouso);
            xtwWriter.WriteEndElement();
            //si la solicitud es de frecuencias temporales
            if (Persistencia.Lista1A[0].ObjetoSolicitud == "Frecuencias Temporales")
            {
                // Only requests with exactly "Frecuencias Temporales", the string that gave
                // AP_CATEGORY "1", add the period block of fixed values.
                xtwWriter.WriteStartElement("", "LI_PERIOD", "");
                xtwWriter.WriteString("90");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "LI_PERIOD_CAT", "");
                xtwWriter.WriteString("T");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "LI_PERIOD_UNIT", "");
                xtwWriter.WriteString("1");
                xtwWriter.WriteEndElement();
            }
            xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
            xtwWriter.WriteString("1989");
            xtwWriter.WriteEndElement();
            xtwWriter.WriteEndElement();
            #endregion

            #region site data
			// Tracks the last code written, so each distinct structure yields one SITE_DATA even
			// when lis2ad holds several records with that RegistroEstructura.
			string sitioAnterior = string.Empty;
            foreach (string s in lestructuraid.Distinct())
            {
                // Scans the filtered lis2ad. A code with no record there still gets an ADDRESS,
                // which is read from the full Lista2A, but no SITE_DATA.
                for (int i = 0; i < lis2ad.Count; i++)
                {
                    //comparar que ide de repetidora tiene relacion con la estructura
                    if (lis2ad[i].RegistroEstructura == s && s != sitioAnterior)
                    {
                        //aqui codigo para comprobar si la estructura ya ha sido utilizada como repetidora y no escribirla dos veces el xml
                        sitioAnterior = s;
                        // ValorEstructura receives the record's position in the full
                        // Persistencia.Lista2A, found with IndexOf, not its index i in lis2ad.
                        string tipoEstructura = funcion.ValorEstructura(Persistencia.Lista2A.IndexOf(lis2ad[i])); 
                        xtwWriter.WriteStartElement("", "SITE_DATA", "");
                        xtwWriter.WriteStartElement("", "SID_ID", "");
                        // SID_ID is the record's SidId, the value the per-site ADDRESS already
                        // wrote as SID_SID_ID.
                        xtwWriter.WriteString(lis2ad[i].SidId);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_CRDATE", "");
                        xtwWriter.WriteString("2013-07-12T14:54:02-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-12T14:54:02-05:00");
                        xtwWriter.WriteEndElement();
                        // Coordinates are written both as degrees, minutes and seconds and,
                        // further down, as converted decimal values; each text passes through
                        // funcion.ReemplazarComas first.
                        xtwWriter.WriteStartElement("", "SID_LONG_DEG", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].GradoLongitud));
                        xtwWriter.WriteEndElement();
                        // The longitude hemisphere is always the literal "W", while the latitude
                        // hemisphere comes from the record's UbicacionLatitud.
                        xtwWriter.WriteStartElement("", "SID_LONG_E_W", "");
                        xtwWriter.WriteString("W");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LONG_MIN", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].MinutoLongitud));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LONG_SEC", "");
                        // After ReemplazarComas, apostrophes are stripped from the seconds, so a
                        // seconds value that ends in ' loses that mark.
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].SegundoLongitud).Replace("'",""));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LAT_DEG", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].GradoLatitud));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LAT_N_S", "");
                        xtwWriter.WriteString(lis2ad[i].UbicacionLatitud);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LAT_MIN", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].MinutoLatitud));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LAT_SEC", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].SegundoLatitud).Replace("'",""));
                        xtwWriter.WriteEndElement();
                      
                        xtwWriter.WriteStartElement("", "SID_H_NN", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(lis2ad[i].AlturaEstructura));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LOC", "");
                        // SID_LOC holds the code that ValorEstructura returned for this structure.
                        xtwWriter.WriteString(tipoEstructura);
                        xtwWriter.WriteEndElement();
                        // The comment, archive flag, cost category, category and noise code are
                        // fixed literals for every site.
                        xtwWriter.WriteStartElement("", "SID_COMMENT", "");
                        xtwWriter.WriteString("OK");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_IS_ARCHIVE", "");
                        xtwWriter.WriteString("N");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_COST_CATEGORY", "");
                        xtwWriter.WriteString("1");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_CAT1", "");
                        xtwWriter.WriteString("1");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_NOISE_CODE", "");
                        xtwWriter.WriteString("3");
                        xtwWriter.WriteEndElement();
                        // SID_SITE_IDENT is written only for codes longer than four characters: a
                        // five-character CodigoEstructura is written and a four-character one is
                        // not. A null code throws NullReferenceException.
                        if (lis2ad[i].CodigoEstructura.Length > 4)
                        {
                            xtwWriter.WriteStartElement("", "SID_SITE_IDENT", "");
                            xtwWriter.WriteString(lis2ad[i].CodigoEstructura);
                            xtwWriter.WriteEndElement();
                        }

                        // The decimal longitude and latitude come from the helper conversions
                        // applied to the whole record. Their ToString output follows the current
                        // culture before ReemplazarComas processes the text.
                        xtwWriter.WriteStartElement("", "SID_LONG", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(funcion.ConvertirLongitud(lis2ad[i]).ToString()));
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_LAT", "");
                        xtwWriter.WriteString(funcion.ReemplazarComas(funcion.ConvertirLatitud(lis2ad[i]).ToString()));
                        xtwWriter.WriteEndElement();

                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteEndElement();
                    }
                }
            }
            #endregion

			#region tec comp common
			// A single TEC_COMP_COMMON record for the whole circuit.
			xtwWriter.WriteStartElement("", "TEC_COMP_COMMON", "");
			//numero de ID unico que debe estar entre la T del header y la T del footer
			xtwWriter.WriteStartElement("", "TCC_ID", "");
			xtwWriter.WriteString("17728");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "AP_AP_ID", "");
			xtwWriter.WriteString("22586");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "TCC_CRDATE", "");
			//FECHA
			xtwWriter.WriteString("2013-07-27T11:23:24-05:00");
			xtwWriter.WriteEndElement();
			xtwWriter.WriteStartElement("", "TCC_LWRDATE", "");
			//FECHA
			xtwWriter.WriteString("2013-07-27T11:23:24-05:00");
			xtwWriter.WriteEndElement();
            // The network fields depend only on the first Lista5A entry's ModoOperacion. Exactly
            // "Símplex" gives TCC_NW_NAME "1" with service type "Simplex"; any other value,
            // including null or an unaccented spelling, gives "2" and "NA".
            if (Persistencia.Circuitos5A[cir].Lista5A[0].ModoOperacion == "Símplex")
            {
                xtwWriter.WriteStartElement("", "TCC_NW_NAME", "");
                //Vinculado = 2, individual = 1
                xtwWriter.WriteString("1");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "TCC_NW_SERVICE_TYPE", "");
                xtwWriter.WriteString("Simplex");
                xtwWriter.WriteEndElement();
            }
            else
            {
                xtwWriter.WriteStartElement("", "TCC_NW_NAME", "");
                //Vinculado = 2, individual = 1
                xtwWriter.WriteString("2");
                xtwWriter.WriteEndElement();
                xtwWriter.WriteStartElement("", "TCC_NW_SERVICE_TYPE", "");
                xtwWriter.WriteString("NA");
                xtwWriter.WriteEndElement();
            }
			
			xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
			xtwWriter.WriteString("1989");
			xtwWriter.WriteEndElement();

			// Closes TEC_COMP_COMMON.
			xtwWriter.WriteEndElement(); 
			#endregion

            #region TEC COMP SITE
            // ultimoTcs is shared by the repeater loop and the terminal loop after it. Each loop
            // skips an entry whose Tcs_id equals the one written just before, and this holds
            // across the boundary between the loops too.
            string ultimoTcs = "";
            // Separate running numbers for repeaters, fixed stations, mobiles and portables feed
            // TCS_NAME and TCS_REF_NUMBER. Each starts at 1 and grows only when a site of its type
            // is written.
            int contarr = 1;
            int contar1 = 1;
            int contarm = 1;
            int contarf = 1;
            // Stays 1 until a TCS_AREA_DESC has been written. Every repeater writes the area and
            // increments it, while fixed stations and mobiles write it only while it is still 1,
            // so without repeaters at most one non-repeater site carries it.
            int counttssite = 1;

            //voy a imprimir en el xml las repetidoras y las fijas
            foreach (IdsMT ids in idsrepetidoras)
            {
                // Repeater and fixed entries are written only when their Tcs_id matches a TcsId in
                // Lista2A. ultimoTcs then stops the same site from being written again for later
                // structures or for adjacent entries with the same Tcs_id.
                foreach (Clase_2A estructura in Persistencia.Lista2A)
                {
                    if (ids.Tcs_id == estructura.TcsId && ids.Tcs_id !=ultimoTcs)
                    {
                        ultimoTcs = ids.Tcs_id;                        
                        xtwWriter.WriteStartElement("", "TEC_COMP_SITE", "");
                        xtwWriter.WriteStartElement("", "TCS_ID", "");
                        // TCS_ID comes from the entry; EQUIP_PHYSICAL and TEC_COMP_SRV_CLS refer
                        // to it through TCS_TCS_ID.
                        xtwWriter.WriteString(ids.Tcs_id);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AP_AP_ID", "");
                        xtwWriter.WriteString("22586");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "SID_SID_ID", "");
                        // Repeater and fixed sites link to their SITE_DATA and site ADDRESS
                        // records through the entry's Sid_id and Ad_id.
                        xtwWriter.WriteString(ids.Sid_id);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "AD_AD_ID_SI", "");
                        xtwWriter.WriteString(ids.Ad_id);
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "TCS_CRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:54-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "TCS_LWRDATE", "");
                        xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteStartElement("", "TCS_TYPE", "");
                        //tipo de estacion, NO se usan mas que la 1 en el xml
                        xtwWriter.WriteString("1");
                        xtwWriter.WriteEndElement();
                        // TCS_NUM is "1" for repeater and fixed sites and "2" for terminal sites.
                        xtwWriter.WriteStartElement("", "TCS_NUM", "");
                        xtwWriter.WriteString("1");
                        xtwWriter.WriteEndElement();
                        if (ids.Tipo_Estacion == "REPETIDOR")
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            // The name is the station type, "- " and a single "0" before the
                            // counter, so the second repeater becomes "REPETIDOR- 02".
                            // TCS_REF_NUMBER holds the bare counter "2", formatted with the
                            // invariant culture.
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "0" + contarr);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "TCS_REF_NUMBER", "");
                            xtwWriter.WriteString(contarr.ToString(CultureInfo.InvariantCulture));
                            xtwWriter.WriteEndElement();
                            //REGION DE DONDE SE HABILITA EL USO DEL ESPECTRO CERCA DE LA ZONA DE OPERACION
                            xtwWriter.WriteStartElement("", "TCS_AREA_DESC", "");
                            // The area description is the circuit's province, taken from the first
                            // Lista5A entry.
                            xtwWriter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                            xtwWriter.WriteEndElement(); 
                            counttssite++;
                            contarr++;
                        }
                        if (ids.Tipo_Estacion == "FIJA")
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            //si son menores de 10 poner un 0 antes del primero y al leer el excel eliminar los 0 de delante, despues del 0 un - y despues del - un espacio
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "0" + contar1);
                            xtwWriter.WriteEndElement();
                            xtwWriter.WriteStartElement("", "TCS_REF_NUMBER", "");
                            // Fixed sites use the same naming with their own counter: the first
                            // fixed site is "FIJA- 01", with reference "1".
                            xtwWriter.WriteString(contar1.ToString(CultureInfo.InvariantCulture)); ;
                            xtwWriter.WriteEndElement();
                            contar1++;
                            // A fixed site gets the area description only while no repeater or
                            // earlier site has written one.
                            if (counttssite == 1)
                            {
                                //REGION DE DONDE SE HABILITA EL USO DEL ESPECTRO CERCA DE LA ZONA DE OPERACION
                                xtwWriter.WriteStartElement("", "TCS_AREA_DESC", "");
                                xtwWriter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                                xtwWriter.WriteEndElement(); 
                                counttssite++;
                            }
                        }
                        xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                        xtwWriter.WriteString("1989");
                        xtwWriter.WriteEndElement();
                        xtwWriter.WriteEndElement();
                    }
                }                
            }
            //voy a imprimir en el xml las mobil
            foreach (IdsMT ids in idsmoviles)
            {
                // Terminal sites need a non-null Tcs_id. Unlike repeater and fixed sites, they are
                // not checked against Lista2A and carry no SID_SID_ID or AD_AD_ID_SI.
                if (ids.Tcs_id != null && ids.Tcs_id != ultimoTcs)
                {
                    ultimoTcs = ids.Tcs_id;
                    xtwWriter.WriteStartElement("", "TEC_COMP_SITE", "");
                    xtwWriter.WriteStartElement("", "TCS_ID", "");
                    xtwWriter.WriteString(ids.Tcs_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "AP_AP_ID", "");
                    xtwWriter.WriteString("22586");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:54-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_TYPE", "");
                    //tipo de estacion, no se usan mas de 1 en el xml... TENER EN CUENTA QUE SOLO SE SUELEN USAR HASTA 25
                    xtwWriter.WriteString("1");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_NUM", "");
                    xtwWriter.WriteString("2");
                    xtwWriter.WriteEndElement();
                   
                    // Mobile names are padded by range: counter 7 gives "MOVIL- 007", 42 gives
                    // "MOVIL- 042" and 120 gives "MOVIL- 120". Only mobiles numbered below 10 can
                    // receive the area description.
                    if(ids.Tipo_Estacion=="MOVIL")
                    {
                        if (contarm < 10)                        {                           
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            //si son menores de 10 poner un 0 antes del primero y al leer el excel eliminar los 0 de delante, despues del 0 un - y despues del - un espacio
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "00" + contarm);
                            xtwWriter.WriteEndElement();
                            if (counttssite == 1)
                            {
                            //REGION DE DONDE SE HABILITA EL USO DEL ESPECTRO CERCA DE LA ZONA DE OPERACION
                                xtwWriter.WriteStartElement("", "TCS_AREA_DESC", "");
                                xtwWriter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                                xtwWriter.WriteEndElement();
                                counttssite++;
                            }
                        }
                        if (contarm >= 10 && contarm < 100)
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            //si son menores de 10 poner un 0 antes del primero y al leer el excel eliminar los 0 de delante, despues del 0 un - y despues del - un espacio
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "0" + contarm);
                            xtwWriter.WriteEndElement();
                        }
                        if (contarm >= 100)
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + contarm);
                            xtwWriter.WriteEndElement();
                        }
                        xtwWriter.WriteStartElement("", "TCS_REF_NUMBER", "");
                        // The reference number is the bare counter with no padding, so mobile 7
                        // gets "7".
                        xtwWriter.WriteString(contarm.ToString(CultureInfo.InvariantCulture));
                        xtwWriter.WriteEndElement();                        
                        // TCS_MMSI "G" is added only for mobiles whose Ean_id equals the literal
                        // used by the doubled antenna configuration, and only when the circuit
                        // index is not 0.
                        if (ids.Ean_id == "2391" && cir!=0)
                        {
                            xtwWriter.WriteStartElement("", "TCS_MMSI", "");
                            xtwWriter.WriteString("G");
                            xtwWriter.WriteEndElement();
                        }
                        contarm++;
                    }
                    // Portable sites use the same three-range padding with their own counter, so 3
                    // gives "PORTATIL- 003"; portables never get an area description.
                    if (ids.Tipo_Estacion == "PORTATIL")
                    {
                        if (contarf < 10)
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "00" + contarf);
                            xtwWriter.WriteEndElement();
                        }
                        if (contarf >= 10 && contarf < 100)
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + "0" + contarf);
                            xtwWriter.WriteEndElement();
                        }
                        if (contarf >= 100)
                        {
                            xtwWriter.WriteStartElement("", "TCS_NAME", "");
                            xtwWriter.WriteString(ids.Tipo_Estacion + "- " + contarf);
                            xtwWriter.WriteEndElement();
                        }
                        xtwWriter.WriteStartElement("", "TCS_REF_NUMBER", "");
                        xtwWriter.WriteString(contarf.ToString(CultureInfo.InvariantCulture));
                        xtwWriter.WriteEndElement();
                        contarf++;
                    }
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteEndElement();
                }
            }
            #endregion

            #region TEC COMP SRV CLASS
            // TCSC_ID values count upward from the literal 123 across both loops, one per
            // service-class record. Two mobiles followed by one repeater get 123, 124 and 125.
            int unicoid = 123;
            // Reset so that the service-class pass starts fresh. It is not reset between the
            // terminal loop and the fixed loop, so the first fixed entry is skipped if its Tcs_id
            // equals the last terminal one.
            ultimoTcs = "";
            ///escribir en el xml los tipos de servicios que ofrecen las estaciones moviles
            foreach (IdsMT ids in idsmoviles)
            {
                // Terminal entries come first here, the reverse of the TEC_COMP_SITE order; each
                // record written gets the category "ML".
                if (ids.Tcs_id != null && ids.Tcs_id != ultimoTcs)
                {                   
                    ultimoTcs = ids.Tcs_id;
                    xtwWriter.WriteStartElement("", "TEC_COMP_SRV_CLS", "");
                    //este id tma que ser diferente al id usado en equipment site, id que se repite en excel tambien
                    xtwWriter.WriteStartElement("", "TCSC_ID", "");
                    xtwWriter.WriteString(unicoid.ToString());
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_TCS_ID", "");
                    xtwWriter.WriteString(ids.Tcs_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCSC_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:54-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCSC_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                    xtwWriter.WriteEndElement();
                    //tipo de servicio: satelital terrestre
                    xtwWriter.WriteStartElement("", "TCSC_S_CAT", "");
                    xtwWriter.WriteString("ML");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement(); 
                    xtwWriter.WriteEndElement();
                    // Incremented only when a record is written, so skipped entries leave no gaps
                    // in the numbering.
                    unicoid++;
                }
            }
            //escribir en el xml los tipos de servicios que ofrecen las estaciones fijas
            foreach (IdsMT ids in idsrepetidoras)
            {
                // Repeaters and fixed stations get the category "FB". Unlike in TEC_COMP_SITE, no
                // match against Lista2A is needed here.
                if (ids.Tcs_id != null && ids.Tcs_id != ultimoTcs)
                {                    
                    ultimoTcs = ids.Tcs_id;
                    xtwWriter.WriteStartElement("", "TEC_COMP_SRV_CLS", "");
                    //este id tiene que ser diferente al id usado en equipment site, id que se repite en excel tambien
                    xtwWriter.WriteStartElement("", "TCSC_ID", "");
                    xtwWriter.WriteString(unicoid.ToString());
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCS_TCS_ID", "");
                    xtwWriter.WriteString(ids.Tcs_id);
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCSC_CRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:54-05:00");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "TCSC_LWRDATE", "");
                    xtwWriter.WriteString("2013-07-13T14:46:59-05:00");
                    xtwWriter.WriteEndElement();
                    //tipo de servicio: fijo
                    xtwWriter.WriteStartElement("", "TCSC_S_CAT", "");
                    xtwWriter.WriteString("FB");
                    xtwWriter.WriteEndElement();
                    xtwWriter.WriteStartElement("", "ACD_ACD_ID", "");
                    xtwWriter.WriteString("1989");
                    xtwWriter.WriteEndElement(); 
                    xtwWriter.WriteEndElement();
                    // The counter continues from the terminal loop, so no two service-class
                    // records in one file share a TCSC_ID.
                    unicoid++;
                }
            }
            #endregion

            //fin del xml
            xtwWriter.WriteEndElement();
            // Pushes the buffered output to the file before the shared id list is cleared and the
            // writer is closed; the WriteEndElement just above closes the SPECTRAPLUS root.
            xtwWriter.Flush();
            if (xtwWriter != null)
            {
                // Persistencia.AsociacionIds is emptied after each completed document, so anything
                // that needs its contents must read them before this method returns.
                Persistencia.AsociacionIds.Clear();
                xtwWriter.Close();
            }
        }
    }
}
