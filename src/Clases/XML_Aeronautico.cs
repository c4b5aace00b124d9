/*
 * Writes one radio circuit's licensing data into an indented XML file under a SPECTRAPLUS root,
 * reading from the static lists on Persistencia. ImprimirFijoMovil first builds deduplicated
 * copies of the antenna and structure lists. It also splits the circuit's stations into a
 * fixed/repeater group and a mobile/portable group. It then streams records section by section in
 * a fixed order: company and structure addresses, application, antennas, antenna configurations,
 * emissions, frequency lists, equipment, physical equipment, receivers, transmitters, licence,
 * site data and technical components. Nesting depends entirely on pairing each WriteStartElement
 * with a WriteEndElement in order. Once writing starts, a failure is printed and rethrown, and in
 * every case the shared AsociacionIds list is cleared and the writer closed.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

namespace App_Escritorio.Clases
{
	class XML_Aeronautico
	    {
        /// <summary>
        /// Holds the output path of the latest call. It is overwritten on every call and only read
        /// to open the writer.
        /// </summary>
        private string _mStrFileName;
        
        /// <summary>
        /// Exports circuit cir, a zero-based index used for both Persistencia.CircuitosIds5A and
        /// Persistencia.Circuitos5A, to the file at path. Both lists need an entry at cir. Lista1A
        /// and the circuit's Lista5A must each hold at least one entry, because index 0 is read
        /// without checks. An index error inside the try is logged and rethrown, which leaves a
        /// partly written file.
        /// </summary>
        public void ImprimirFijoMovil(string path,int cir)
        {
            // The one-based circuit number appears only in AP_COMMENT_INTERN. For example, cir 0
            // is written as "1" and cir 2 as "3".
            int numeroCircuito = cir + 1;
            _mStrFileName=path;
			// With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding attribute
			// out of the XML declaration, and an existing file at path is overwritten. The writer
			// is created before the try, so the list preparation below runs outside the finally
			// block that closes it.
			XmlTextWriter textWritter = new XmlTextWriter(_mStrFileName,null);
            Funciones Fn = new Funciones();
            List<Clase_3A>L3Aux = new List<Clase_3A>();
            List<Clase_2A>L2Aux = new List<Clase_2A>();
            
            // L3Aux, returned by RemoveDuplicates, drives only the EQUIP_ANTENNA section. The
            // antenna configuration section still walks the full Persistencia.Lista3A.
            L3Aux = Fn.RemoveDuplicates(Persistencia.Lista3A);
            // L2Aux feeds only the SITE_DATA section. The structure ADDRESS records and the
            // TEC_COMP_SITE matching read Persistencia.Lista2A directly, and SITE_DATA maps each
            // L2Aux entry back to its position in Lista2A.
            L2Aux = Fn.RemoveEstructures(Persistencia.Lista2A);
            Fn.RemoveEquipments(Persistencia.Lista4A);

            List<IdsMT> FijasAyudVideo = new List<IdsMT>();
            List<IdsMT> TransFijasRtxVoz = new List<IdsMT>();

            // Stations are split by exact, case-sensitive Tipo_Estacion: REPETIDOR and FIJA go to
            // FijasAyudVideo, MOVIL and PORTATIL to TransFijasRtxVoz. Any other value, such as
            // "Movil" or null, lands in neither list. Such a station is left out of the physical
            // equipment, technical site and service class records, though the other sections
            // iterate the circuit's full station list.
            foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
            {
                if (Estacion.Tipo_Estacion == "REPETIDOR" || Estacion.Tipo_Estacion == "FIJA") 
                    FijasAyudVideo.Add(Estacion);
                if (Estacion.Tipo_Estacion == "MOVIL" || Estacion.Tipo_Estacion == "PORTATIL") 
                    TransFijasRtxVoz.Add(Estacion);
            }
            // An exception inside this block is printed and rethrown by the catch below, and the
            // finally block still clears AsociacionIds and closes the writer. The output file can
            // therefore end in the middle of a record.
            try
			{

				textWritter.Formatting = Formatting.Indented;
				textWritter.Indentation = 6;
				// Indented formatting with Indentation 6 puts each child on its own line, six
				// indent characters deeper than its parent. With Namespaces set to false no
				// namespace processing is done, and every element here is written with an empty
				// prefix and namespace URI.
				textWritter.Namespaces = false;

				//Write docuement starts and specify version number, should always be xml version="1.0"
				textWritter.WriteStartDocument();

				//write first element, should be root element
				textWritter.WriteStartElement("", "SPECTRAPLUS", "");

				//write elements
				#region PersonalNacionales
                textWritter.WriteStartElement("", "ADDRESS", "");
                
				// The first ADDRESS record describes the concessionaire from
				// Persistencia.Lista1A[0]. Its AD_ID value is written again as AD_AD_ID in
				// LICENCE, which links the licence to this address.
				textWritter.WriteStartElement("", "AD_ID", "");
                textWritter.WriteString(Persistencia.Lista1A[0].IdConsecionario);//Identifi cador único del registro que refleja el concesionario
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_CRDATE", "");
                // AD_CRDATE and AD_LWRDATE, like every CRDATE/LWRDATE pair in this method, are
                // fixed ISO 8601 timestamp literals with a UTC offset, not the time of export.
                textWritter.WriteString("2013-04-06T11:48:38-05:00");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_LWRDATE", "");
                textWritter.WriteString("2013-07-27T11:11:56-05:00");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_COMPANY", "");
                // The company, street, city and province values are upper-cased with ToUpper,
                // which follows the current culture, and a null value throws
                // NullReferenceException. The phone, e-mail, manifest number and RUC values below
                // are written as entered.
                textWritter.WriteString(Persistencia.Lista1A[0].NombreEmpresa.ToUpper());//Nombre de la empresa
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_STREET", "");
                textWritter.WriteString(Persistencia.Lista1A[0].DireccionEmpresa.ToUpper());//Dirección del representante
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_CITY", "");
                textWritter.WriteString(Persistencia.Lista1A[0].CiudadEmpresa.ToUpper());//Ciudad de la empresa
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_COUNTY", "");
                textWritter.WriteString(Persistencia.Lista1A[0].ProvinciaEmpresa.ToUpper());//Provincia de la empresa
                textWritter.WriteEndElement();

                //Campo fijo
                textWritter.WriteStartElement("", "AD_DISTRICT", "");
                // AD_DISTRICT and AD_SUBURB both repeat CiudadEmpresa, so the company address
                // carries the same upper-cased city in three elements.
                textWritter.WriteString(Persistencia.Lista1A[0].CiudadEmpresa.ToUpper());//Cantón de la empresa
                textWritter.WriteEndElement();

                //Campo fijo
                textWritter.WriteStartElement("", "AD_SUBURB", "");
                textWritter.WriteString(Persistencia.Lista1A[0].CiudadEmpresa.ToUpper());//Ciudad de la empresa.
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_PHONE", "");
                textWritter.WriteString(Persistencia.Lista1A[0].TelefonoEmpresa);//Teléfono del representante.
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_E_MAIL", "");
                textWritter.WriteString(Persistencia.Lista1A[0].MailRepresentante);
                textWritter.WriteEndElement();

                // AD_TYPE is "L" for this company address, while the structure addresses below use
                // "S". The structure records add AD_DELIVERY_TYPE and SID_SID_ID, and they omit
                // the phone, e-mail, manifest, tax, AD_CAT1 and AD_UPDATE_STATUS fields.
                textWritter.WriteStartElement("", "AD_TYPE", "");
                textWritter.WriteString("L");
                textWritter.WriteEndElement();

                //Número de manifiesto
                textWritter.WriteStartElement("", "AD_MAN_NUMBER", "");
                textWritter.WriteString(Persistencia.Lista1A[0].AdManNumber);
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_IS_ARCHIVE", "");
                textWritter.WriteString("N"); //Fijo.
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_TAX_ADMIN_NUM", "");
                textWritter.WriteString(Persistencia.Lista1A[0].Ruc);//RUC del representante.
                textWritter.WriteEndElement();

                //Campo fijo
                textWritter.WriteStartElement("", "AD_CAT1", "");
                textWritter.WriteString("JUR");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_DATA_PRIVACY", "");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_UPDATE_STATUS", "");
                textWritter.WriteString("A"); //Fijo.
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_MORSE", "");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_USE_SIGNATURE", "");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_USE_STAMP", "");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                
                // Each top-level record written in this method closes with an ACD_ACD_ID child
                // holding this same literal, written just before the record's closing
                // WriteEndElement.
                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                textWritter.WriteString("1520");
                textWritter.WriteEndElement();

                textWritter.WriteEndElement(); //Cierre de llaves.
				#endregion

                //Estructuras.
                #region Estructuras
                List<string> EstructurasRegistradas = new List<string>();
                // Collects the Estructura of every station in the circuit and skips nulls. The
                // list keeps duplicates. It is deduplicated with Distinct, which keeps first-seen
                // order, both here and in the SITE_DATA section, so both sections visit the codes
                // in the same order.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    if (Estacion.Estructura != null)
                        EstructurasRegistradas.Add(Estacion.Estructura);
                }

                // Repeated holds the structure code of the last ADDRESS written. The outer loop
                // already yields each code once, so the effect is that only the first Lista2A
                // record matching a code is written. Later records with that code fail the
                // Estructura != Repeated test.
                String Repeated = "";

                foreach (string Estructura in EstructurasRegistradas.Distinct())
                {
                    foreach (Clase_2A Estacion in Persistencia.Lista2A)
                    {
                        // Example: station structures ["E1","E2","E1"], with Lista2A holding two
                        // E1 records. Distinct gives E1 then E2. The first E1 record is written
                        // and sets Repeated to E1, the second E1 record is skipped, and then E2's
                        // first match is written. A code with no matching RegistroEstructura in
                        // Lista2A produces no ADDRESS.
                        if (Estacion.RegistroEstructura == Estructura && Estructura != Repeated)
                        {
                            Repeated = Estructura;

                            // Each structure ADDRESS takes its AD_ID from IdEstructura. It points
                            // to its site through SID_SID_ID, the same SidId property that
                            // SITE_DATA writes as SID_ID.
                            textWritter.WriteStartElement("", "ADDRESS", "");
                            textWritter.WriteStartElement("", "AD_ID", "");
                            textWritter.WriteString(Estacion.IdEstructura);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_SID_ID", "");
                            textWritter.WriteString(Estacion.SidId);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_CRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_LWRDATE", "");
                            textWritter.WriteString("2013-07-27T11:12:41-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_COMPANY", "");
                            // Unlike the first ADDRESS, the company name here is written as
                            // entered, without ToUpper. The location fields below are upper-cased
                            // and throw if null.
                            textWritter.WriteString(Persistencia.Lista1A[0].NombreEmpresa);//Nombre del Representante.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_STREET", "");
                            textWritter.WriteString(Estacion.Localidad.ToUpper());//Localidad de la antena.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_CITY", "");
                            textWritter.WriteString(Estacion.Parroquia.ToUpper());//Parroquia de la antena.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_COUNTY", "");
                            textWritter.WriteString(Estacion.Provincia.ToUpper());//Provincia de la antena.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_DISTRICT", "");
                            textWritter.WriteString(Estacion.Canton.ToUpper());//Canton de la antena.
                            textWritter.WriteEndElement();


                            textWritter.WriteStartElement("", "AD_SUBURB", "");
                            textWritter.WriteString(Estacion.Parroquia.ToUpper()); //Parroquia de la antena.
                            textWritter.WriteEndElement();


                            textWritter.WriteStartElement("", "AD_TYPE", "");
                            textWritter.WriteString("S"); //Campo fijo.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_IS_ARCHIVE", "");
                            textWritter.WriteString("N"); //Campo fijo.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_DATA_PRIVACY", "");
                            textWritter.WriteString("0");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_DELIVERY_TYPE", "");
                            textWritter.WriteString("1");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_MORSE", "");
                            textWritter.WriteString("0");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_USE_SIGNATURE", "");
                            textWritter.WriteString("0");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_USE_STAMP", "");
                            textWritter.WriteString("0");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves.
                        }
                    }
                }
                #endregion

                // APPLICATION is written once per file. AP_ID, LI_LI_ID, LICENCE's LI_ID and the
                // AP_AP_ID elements in EQUIPMENT and the technical component records all carry the
                // same literal, so changing one means changing all of them.
                textWritter.WriteStartElement("", "APPLICATION", "");

                textWritter.WriteStartElement("", "AP_ID", "");
                textWritter.WriteString("10410");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "SV_SV_ID", "");
                textWritter.WriteString("8");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "SS_SS_ID", "");
                textWritter.WriteString("800");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "LI_LI_ID", "");
                textWritter.WriteString("10410");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AP_NAME", "");
                textWritter.WriteString("0010410");
                textWritter.WriteEndElement();
                
                textWritter.WriteStartElement("", "AP_ID_SRC_EXTERN", "");
                textWritter.WriteString("AVIS");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AP_VERSION_SUB", "");
                textWritter.WriteString("AVIS");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AP_REQUEST_TYPE", "");
                textWritter.WriteString("N");
                textWritter.WriteEndElement();

                // AP_REF_NUMBER is left out entirely when NumeroTramite is null or empty, rather
                // than written as an empty element.
                if (Persistencia.Lista1A[0].NumeroTramite != null && Persistencia.Lista1A[0].NumeroTramite != "")
                {
                    textWritter.WriteStartElement("", "AP_REF_NUMBER", "");
                    textWritter.WriteString(Persistencia.Lista1A[0].NumeroTramite);
                    textWritter.WriteEndElement();
                }

                // ObjetoSolicitud maps to AP_CATEGORY by exact string match: "Concesión" gives 6,
                // "Renovación" gives 2 and "Frecuencias Temporales" gives 1. Any other text,
                // including a different accent or case, leaves Categoria empty, and AP_CATEGORY is
                // still written with no text.
                string Categoria = String.Empty;

                if (Persistencia.Lista1A[0].ObjetoSolicitud == "Concesión")
                    Categoria = "6";

                if (Persistencia.Lista1A[0].ObjetoSolicitud == "Renovación")
                    Categoria = "2";

                if (Persistencia.Lista1A[0].ObjetoSolicitud == "Frecuencias Temporales")
                    Categoria = "1";

                textWritter.WriteStartElement("", "AP_CATEGORY", "");
                textWritter.WriteString(Categoria);
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AP_COMMENT_INTERN", "");
                textWritter.WriteString(numeroCircuito.ToString());
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                textWritter.WriteString("1520");
                textWritter.WriteEndElement();

                textWritter.WriteEndElement(); //Cierre de llaves aplication.





                #region Antenas
                // Writes one EQUIP_ANTENNA per entry of the deduplicated L3Aux list, whether or
                // not a station in this circuit uses it. EAN_ID comes from IdMarca, while the
                // configuration records below write EAN_EAN_ID from the station's Ean_id.
                for (int index = 0; index < L3Aux.Count(); index++)
                {
                    // Ganancia is read as a number and a unit separated by one space. For "2,15
                    // dbi" the split gives ["2,15", "dbi"], so EAN_GAIN becomes "2.15" and
                    // EAN_REF_ANT becomes "I". For "3 dbd" they become "3" and "E". A null
                    // Ganancia throws NullReferenceException here.
                    string[] ganancias = L3Aux[index].Ganancia.Split(' ');

                    textWritter.WriteStartElement("", "EQUIP_ANTENNA", "");

                    textWritter.WriteStartElement("", "EAN_ID", "");
                    textWritter.WriteString(L3Aux[index].IdMarca);
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_CRDATE", "");
                    textWritter.WriteString("2013-07-13T14:46:54-05:00");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_LWRDATE", "");
                    textWritter.WriteString("2013-07-23T09:08:22-05:00");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_NAME", "");
                    textWritter.WriteString(L3Aux[index].Modelo);
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_TYPE", "");
                    textWritter.WriteString(L3Aux[index].Tipo.ToUpper());
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_GAIN", "");
                    textWritter.WriteString(ganancias[0].Replace(",", "."));
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_MANUFACTURE", "");
                    textWritter.WriteString(L3Aux[index].Marca);
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_IS_ARCHIVE", "");
                    textWritter.WriteString("N");
                    textWritter.WriteEndElement();

                    // With no unit after the number, ganancias has one element and ganancias[1]
                    // throws IndexOutOfRangeException. The empty catch swallows it, so the antenna
                    // is written without EAN_REF_ANT. A unit other than lower-case "dbi" or "dbd",
                    // such as "dBi", also writes no EAN_REF_ANT.
                    try
                    {
                        if (ganancias[1] == "dbi")
                        {
                            textWritter.WriteStartElement("", "EAN_REF_ANT", "");
                            textWritter.WriteString("I");
                            textWritter.WriteEndElement();
                        }

                        if (ganancias[1] == "dbd")
                        {
                            textWritter.WriteStartElement("", "EAN_REF_ANT", "");
                            textWritter.WriteString("E");
                            textWritter.WriteEndElement();
                        }
                    }
                    catch (Exception)
                    {                       
                    }
                    


                    textWritter.WriteStartElement("", "EAN_POL", "");
                    // Substring(0, 1) keeps only the first character of Polarizacion, so
                    // "Vertical" becomes "V". An empty string throws ArgumentOutOfRangeException,
                    // which ends the whole export through the outer catch. The configuration
                    // records use the same pattern.
                    textWritter.WriteString(L3Aux[index].Polarizacion.Substring(0, 1));
                    textWritter.WriteEndElement();

                    //Campo fijo
                    textWritter.WriteStartElement("", "EAN_AN_ELEV", "");
                    textWritter.WriteString("0");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_COMMENT", "");
                    textWritter.WriteString("REF");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "EAN_ANT_IDENT", "");
                    textWritter.WriteString(L3Aux[index].EanIdent);
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                    textWritter.WriteString("1520");
                    textWritter.WriteEndElement();

                    textWritter.WriteEndElement(); //Cierre de llaves para manejo de etiquetas.
                }
                #endregion

                //Antenas config
                #region Antena_config
                int Ref = 1;
                // For every station, each Lista3A antenna whose Codigo equals the station's Antena
                // produces a configuration, as long as the station has an Eac_id. The full Lista3A
                // is used rather than L3Aux, so an antenna code listed twice yields two
                // configurations for the station. Ref counts the matches from 1 across all
                // stations.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    foreach (Clase_3A Antena in Persistencia.Lista3A)
                    {
                        if (Estacion.Eac_id != null && Estacion.Antena == Antena.Codigo)
                        {
                            textWritter.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");

                            textWritter.WriteStartElement("", "EAC_ID", "");
                            textWritter.WriteString(Estacion.Eac_id);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                            textWritter.WriteString(Estacion.Eq_id);
                            textWritter.WriteEndElement();

                            // A station whose Eac_id is the literal "2392" gets EAN_EAN_ID "2391"
                            // instead of its own Ean_id. An extra configuration with fixed ids
                            // follows this record.
                            if (Estacion.Eac_id == "2392")
                            {
                                textWritter.WriteStartElement("", "EAN_EAN_ID", "");
                                textWritter.WriteString("2391");
                                textWritter.WriteEndElement();
                            }
                            else
                            {
                                textWritter.WriteStartElement("", "EAN_EAN_ID", "");
                                textWritter.WriteString(Estacion.Ean_id);
                                textWritter.WriteEndElement();
                            }
                            

                            textWritter.WriteStartElement("", "EAC_CRDATE", "");
                            textWritter.WriteString("2013-07-13T14:53:23-05:00 ");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EAC_LWRDATE", "");
                            textWritter.WriteString("2013-07-13T14:53:24-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EAC_AN_H", "");
                            // EAC_AN_H is the antenna's Altura with commas turned into dots, so
                            // "25,5" becomes "25.5".
                            textWritter.WriteString(Antena.Altura.Replace(",", "."));
                            textWritter.WriteEndElement();

                            // Only the first configuration (Ref == 1) in a circuit with at least
                            // one repeater uses the first repeater's AlturaAntenaRepetidora, with
                            // commas turned into dots. That record writes no EAC_AN_H_EFF when the
                            // height is empty or null. Every other configuration, including the
                            // first one when there are no repeaters, gets the literal "200".
                            if (Ref == 1 && Persistencia.Circuitos5A[cir].ListaRepetidoras5A.Count != 0)
                            {
                                if ((Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora != "") &&
                                    (Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora != null))
                                {
                                    textWritter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                    textWritter.WriteString(Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora.Replace(",", "."));
                                    textWritter.WriteEndElement();
                                }                              
                            }
                            else
                            {
                                textWritter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                textWritter.WriteString("200");
                                textWritter.WriteEndElement();
                            }                            

                            textWritter.WriteStartElement("", "EAC_AN_POL", "");
                            textWritter.WriteString(Antena.Polarizacion.Substring(0, 1));
                            textWritter.WriteEndElement();

                            // Azimuth and elevation are optional. Only an exact empty string skips
                            // the element, so a null Azimut or Angulo is still passed to
                            // ReemplazarComas.
                            if (Antena.Azimut != string.Empty)
                            {
                                textWritter.WriteStartElement("", "EAC_AN_AZI", "");
                                textWritter.WriteString(Fn.ReemplazarComas(Antena.Azimut));
                                textWritter.WriteEndElement();
                            }

                            if (Antena.Angulo != string.Empty)
                            {
                                textWritter.WriteStartElement("", "EAC_AN_ELEV", "");
                                textWritter.WriteString(Fn.ReemplazarComas(Antena.Angulo));
                                textWritter.WriteEndElement();
                            } 

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves antenas config.

                            

                            // For Eac_id "2392", a second EQUIP_ANTENNA_CONFIG with fixed EAC_ID,
                            // EQ_EQ_ID and EAN_EAN_ID follows the first. Its EQ_EQ_ID "2397"
                            // matches the EQ_ID of the extra EQUIPMENT record written for Eq_id
                            // "2393". Height, polarisation, azimuth and elevation come from the
                            // same antenna.
                            if (Estacion.Eac_id == "2392")
                            {
                                textWritter.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");

                                textWritter.WriteStartElement("", "EAC_ID", "");
                                textWritter.WriteString("2396");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                                textWritter.WriteString("2397");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EAN_EAN_ID", "");
                                textWritter.WriteString("2391");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EAC_CRDATE", "");
                                textWritter.WriteString("2013-07-13T14:53:23-05:00 ");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EAC_LWRDATE", "");
                                textWritter.WriteString("2013-07-13T14:53:24-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EAC_AN_H", "");
                                textWritter.WriteString(Antena.Altura.Replace(",", "."));
                                textWritter.WriteEndElement();

                                // Here the effective height differs from the main record. With Ref
                                // == 1, repeaters present and a non-null height, it writes the
                                // repeater height, and an empty height becomes empty text.
                                // Otherwise no EAC_AN_H_EFF is written at all; the "200" fallback
                                // is never used here.
                                if (Ref == 1 && Persistencia.Circuitos5A[cir].ListaRepetidoras5A.Count != 0 &&
                                    Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora != null)
                                {
                                    textWritter.WriteStartElement("", "EAC_AN_H_EFF", "");
                                    textWritter.WriteString(Persistencia.Circuitos5A[cir].ListaRepetidoras5A[0].AlturaAntenaRepetidora.Replace(",", "."));
                                    textWritter.WriteEndElement();
                                }

                                textWritter.WriteStartElement("", "EAC_AN_POL", "");
                                textWritter.WriteString(Antena.Polarizacion.Substring(0, 1));
                                textWritter.WriteEndElement();

                                if (Antena.Azimut != string.Empty)
                                {
                                    textWritter.WriteStartElement("", "EAC_AN_AZI", "");
                                    textWritter.WriteString(Fn.ReemplazarComas(Antena.Azimut));
                                    textWritter.WriteEndElement();
                                }

                                if (Antena.Angulo != string.Empty)
                                {
                                    textWritter.WriteStartElement("", "EAC_AN_ELEV", "");
                                    textWritter.WriteString(Fn.ReemplazarComas(Antena.Angulo));
                                    textWritter.WriteEndElement();
                                }

                                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                                textWritter.WriteString("1520");
                                textWritter.WriteEndElement();

                                textWritter.WriteEndElement(); //Cierre de llaves antenas config.
                            }

                            // Ref advances once per station/antenna match, after both records, so
                            // the extra "2392" configuration shares the Ref value of the record it
                            // follows.
                            Ref++;
                        }
                    }
                }
                #endregion

                //Equipos emisiones
                #region Equipos emisiones
                String Eqe = "";
                // Writes one EQUIP_EMI per station that has an Eqe_id and an Equipo matching some
                // Lista4A NEquipo. Eqe remembers only the last Eqe_id written. That stops a
                // station from being written once per matching Lista4A entry and merges
                // consecutive stations sharing an Eqe_id. The same id separated by another id is
                // written again.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    foreach (Clase_4A Equipo in Persistencia.Lista4A)
                    {
                        if (Estacion.Eqe_id != null && Estacion.Equipo == Equipo.NEquipo && Eqe != Estacion.Eqe_id)
                        {
                            Eqe = Estacion.Eqe_id;
                            textWritter.WriteStartElement("", "EQUIP_EMI", "");

                            textWritter.WriteStartElement("", "EQE_ID", "");
                            textWritter.WriteString(Eqe);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                            textWritter.WriteString(Estacion.Eq_id);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQE_CRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQE_LWRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQE_EMI", "");
                            // Every emission record takes its class from the circuit's first
                            // Lista5A entry, so all EQUIP_EMI records in one file carry the same
                            // EQE_EMI.
                            textWritter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].ClaseEmision);

                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves Equipos Emisión.
                        }
                    }
                }
                #endregion

                //Equipos config
                #region Equipos config

                double FrecMetRx = (double.Parse((Persistencia.Circuitos5A[cir].Lista5A[0].BandaRx).Replace('.', ',')))*1000000;
                
                // BandaRx (line above) and BandaTX are MHz values scaled by 1000000. Dots become
                // commas before double.Parse, so parsing relies on a current culture that reads a
                // comma as the decimal separator. For example, "150.5" becomes "150,5", parses to
                // 150.5 and yields 150500000. A null or non-numeric band throws and ends the
                // export.
                double FrecMetTX = (double.Parse((Persistencia.Circuitos5A[cir].Lista5A[0].BandaTX).Replace('.', ',')))*1000000;                
                
                // AnchuraBanda is scaled by 1000 in the same way, so "12.5" gives 12500. That
                // value fills EFL_CHANNEL_SPACE, EFL_RF_BWIDTH and EQ_RF_BWIDTH, each written with
                // a kHz unit element.
                double CanalHz = (double.Parse((Persistencia.Circuitos5A[cir].Lista5A[0].AnchuraBanda).Replace('.',',')))*1000;

                // Writes one EQUIP_FREQ_LIST per station that has an Efl_id. EFL_FREQ is chosen
                // from the station type together with its Equip_type, and in some combinations it
                // is left out.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    if (Estacion.Efl_id != null)
                    {
                        textWritter.WriteStartElement("", "EQUIP_FREQ_LIST", "");

                        textWritter.WriteStartElement("", "EFL_ID", "");
                        textWritter.WriteString(Estacion.Efl_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                        textWritter.WriteString(Estacion.Eq_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:59-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_LWRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:59-05:00");
                        textWritter.WriteEndElement();

                        // A FIJA transmitter ("T") gets the Rx band and a FIJA receiver ("R") the
                        // Tx band. REPETIDOR does the reverse, and a MOVIL transmitter takes the
                        // Rx band like FIJA. A MOVIL receiver or any PORTATIL station gets no
                        // EFL_FREQ. Example with BandaRx "150.5" and BandaTX "155.5": FIJA "T"
                        // writes 150500000 and REPETIDOR "T" writes 155500000.
                        if (Estacion.Tipo_Estacion == "FIJA")
                        {
                            if (Estacion.Equip_type == "T")
                            {
                                textWritter.WriteStartElement("", "EFL_FREQ", "");
                                textWritter.WriteString(FrecMetRx.ToString());
                                textWritter.WriteEndElement();
                            }
                            
                            if (Estacion.Equip_type == "R")
                            {
                                textWritter.WriteStartElement("", "EFL_FREQ", "");
                                textWritter.WriteString(FrecMetTX.ToString());
                                textWritter.WriteEndElement();
                            }
                        }

                        if (Estacion.Tipo_Estacion == "REPETIDOR")
                        {
                            if (Estacion.Equip_type == "T")
                            {
                                textWritter.WriteStartElement("", "EFL_FREQ", "");
                                textWritter.WriteString(FrecMetTX.ToString());
                                textWritter.WriteEndElement();
                            }
                            
                            if (Estacion.Equip_type == "R")
                            {
                                textWritter.WriteStartElement("", "EFL_FREQ", "");
                                textWritter.WriteString(FrecMetRx.ToString());
                                textWritter.WriteEndElement();
                            }
                        }

                        if (Estacion.Tipo_Estacion == "MOVIL" && Estacion.Equip_type == "T")
                        {
                            textWritter.WriteStartElement("", "EFL_FREQ", "");
                            textWritter.WriteString(FrecMetRx.ToString());
                            textWritter.WriteEndElement();
                        }

                        textWritter.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                        textWritter.WriteString("MHz");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_FREQ_UNIT", "");
                        textWritter.WriteString("M");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_CHANNEL_SPACE", "");
                        // The scaled doubles are written with ToString in the current culture.
                        // Whole results such as 150500000 or 12500 print without a decimal
                        // separator, but a fractional result would use the culture's separator.
                        textWritter.WriteString(CanalHz.ToString());
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_CHANNEL_SPACE_DUNIT", "");
                        textWritter.WriteString("kHz");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_OP_HOUR", "");
                        textWritter.WriteString("0-24");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_RF_BWIDTH", "");
                        textWritter.WriteString(CanalHz.ToString());
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EFL_RF_BWIDTH_DUNIT", "");
                        textWritter.WriteString("kHz");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement(); //Cierre de llaves Equipos config.

                        // Efl_id "2394" triggers a second frequency list with a fixed EFL_ID and
                        // EQ_EQ_ID "2397". Its EFL_FREQ is written only for a MOVIL station and
                        // then holds the Tx band, the opposite of the main MOVIL list above.
                        if (Estacion.Efl_id == "2394")// Se quema 4.
                        {

                            textWritter.WriteStartElement("", "EQUIP_FREQ_LIST", "");

                            textWritter.WriteStartElement("", "EFL_ID", "");
                            textWritter.WriteString("2398");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                            textWritter.WriteString("2397");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_CRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_LWRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            if (Estacion.Tipo_Estacion == "MOVIL")
                            {
                                textWritter.WriteStartElement("", "EFL_FREQ", "");
                                textWritter.WriteString(FrecMetTX.ToString());
                                textWritter.WriteEndElement();
                            }                            

                            textWritter.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                            textWritter.WriteString("MHz");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_FREQ_UNIT", "");
                            textWritter.WriteString("M");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_CHANNEL_SPACE", "");
                            textWritter.WriteString(CanalHz.ToString());
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_CHANNEL_SPACE_DUNIT", "");
                            textWritter.WriteString("kHz");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_OP_HOUR", "");
                            textWritter.WriteString("0-24");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_RF_BWIDTH", "");
                            textWritter.WriteString(CanalHz.ToString());
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "EFL_RF_BWIDTH_DUNIT", "");
                            textWritter.WriteString("kHz");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves Equipos config.
                        }
                    }
                }
                #endregion

                //Equipos configuración
                #region Equipos configuración

                String Eq = "";
                // Writes one EQUIPMENT record per station that has an Eq_id and an Equipo matching
                // a Lista4A NEquipo. Eq holds the last Eq_id written, so repeated Lista4A matches
                // for one station, and consecutive stations sharing an Eq_id, produce a single
                // record.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    foreach (Clase_4A Equipo in Persistencia.Lista4A)
                    {
                        if (Estacion.Eq_id != null && Estacion.Equipo == Equipo.NEquipo)
                        {
                            if (Eq != Estacion.Eq_id)
                            {
                                Eq = Estacion.Eq_id;
                                textWritter.WriteStartElement("", "EQUIPMENT", "");

                                textWritter.WriteStartElement("", "EQ_ID", "");
                                textWritter.WriteString(Eq);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQP_ID", "");
                                textWritter.WriteString(Estacion.Eqp_id);
                                textWritter.WriteEndElement();

                                //AP_APP_ID
                                textWritter.WriteStartElement("", "AP_AP_ID", "");
                                textWritter.WriteString("10410");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_CRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_LWRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                                // EQ_EQUIP_TYPE copies the station's Equip_type. The same "T"/"R"
                                // flag picks the frequency above and decides the receiver and
                                // transmitter records below.
                                textWritter.WriteString(Estacion.Equip_type);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_COMMENT", "");
                                // EQ_COMMENT carries the equipment's Potencia with commas turned
                                // into dots, so "5,5" becomes "5.5".
                                textWritter.WriteString(Equipo.Potencia.Replace(",", "."));
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_MODULATION", "");
                                textWritter.WriteString(Equipo.Modulacion);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_RF_BWIDTH", "");
                                textWritter.WriteString(CanalHz.ToString());
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_RF_BWIDTH_DUNIT", "");
                                textWritter.WriteString("kHz");
                                textWritter.WriteEndElement();

                                //Campo fijo.
                                textWritter.WriteStartElement("", "EQ_IF_DUNIT", "");
                                textWritter.WriteString("Hz");
                                textWritter.WriteEndElement();

                                //Campo fijo.
                                textWritter.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                                textWritter.WriteString("MBit/s");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                                textWritter.WriteString("1520");
                                textWritter.WriteEndElement();

                                textWritter.WriteEndElement(); //Cierre de llaves Equipos.
                            }

                            // Eq_id "2393" adds a second EQUIPMENT with EQ_ID "2397" and type "R",
                            // using the same physical id, power and modulation. This check sits
                            // outside the Eq guard, so it runs for every Lista4A entry matching
                            // the station, not only the first.
                            if (Estacion.Eq_id == "2393") //Se quema el equipo 5.
                            {
                                textWritter.WriteStartElement("", "EQUIPMENT", "");

                                textWritter.WriteStartElement("", "EQ_ID", "");
                                textWritter.WriteString("2397");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQP_ID", "");
                                textWritter.WriteString(Estacion.Eqp_id);
                                textWritter.WriteEndElement();

                                //AP_APP_ID
                                textWritter.WriteStartElement("", "AP_AP_ID", "");
                                textWritter.WriteString("10410");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_CRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_LWRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                                textWritter.WriteString("R"); //Campo fijo.
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_COMMENT", "");
                                textWritter.WriteString(Equipo.Potencia.Replace(",", "."));
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_MODULATION", "");
                                textWritter.WriteString(Equipo.Modulacion);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_RF_BWIDTH", "");
                                textWritter.WriteString(CanalHz.ToString());
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQ_RF_BWIDTH_DUNIT", "");
                                textWritter.WriteString("kHz");
                                textWritter.WriteEndElement();

                                //Campo fijo.
                                textWritter.WriteStartElement("", "EQ_IF_DUNIT", "");
                                textWritter.WriteString("Hz");
                                textWritter.WriteEndElement();

                                //Campo fijo.
                                textWritter.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                                textWritter.WriteString("MBit/s");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                                textWritter.WriteString("1520");
                                textWritter.WriteEndElement();

                                textWritter.WriteEndElement(); //Cierre de llaves Equipos.
                            }
                        }
                    }
                }
                #endregion
                
                //Equipos físicos.
                #region Equipos físicos.

                String EqP = "";
                // Writes EQUIP_PHYSICAL for fixed and repeater stations. Each station whose Equipo
                // matches a Lista4A NEquipo writes a record when its Eqp_id differs from EqP, the
                // last one written. The mobile loop below keeps its own EqPVoz, so an Eqp_id
                // shared by both groups is written once in each.
                foreach (IdsMT Estacion in FijasAyudVideo)
                {
                    foreach (Clase_4A Equipo in Persistencia.Lista4A)
                    {
                        if (Estacion.Equipo == Equipo.NEquipo)
                        {
                            if (EqP != Estacion.Eqp_id)
                            {
                                EqP = Estacion.Eqp_id;
                                textWritter.WriteStartElement("", "EQUIP_PHYSICAL", "");

                                textWritter.WriteStartElement("", "EQP_ID", "");
                                textWritter.WriteString(EqP);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "TCS_TCS_ID", "");
                                textWritter.WriteString(Estacion.Tcs_id);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_CRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_LWRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                string Tipo = string.Empty;

                                // Equipo.Tipo maps to EQP_EQUIP_TYPE: "Repetidor" gives "RP", and
                                // "Fija", "Móvil" or null give "FX". Any other value, an empty
                                // string included, writes an empty element.
                                if (Equipo.Tipo == "Repetidor")
                                    Tipo = "RP";
                               
                                if (Equipo.Tipo == "Fija" || Equipo.Tipo == null || Equipo.Tipo == "Móvil")
                                    Tipo = "FX";

                                textWritter.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                                textWritter.WriteString(Tipo); //Campo fijo
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                                textWritter.WriteString(Equipo.Codigo);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_PROD", "");
                                textWritter.WriteString(Equipo.Marca);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                                textWritter.WriteString(Equipo.Modelo);
                                textWritter.WriteEndElement();

                                //SE GRABA W POR DEFECTO
                                textWritter.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                                textWritter.WriteString("W");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                                textWritter.WriteString("1520");
                                textWritter.WriteEndElement();

                                textWritter.WriteEndElement(); //Cierre de llaves Equipos físicos.
                            }
                        }
                    }
                }

                String EqPVoz = "";
                foreach (IdsMT Estacion in TransFijasRtxVoz)
                {
                    foreach (Clase_4A Equipo in Persistencia.Lista4A)
                    {
                        if (Estacion.Equipo == Equipo.NEquipo)
                        {
                            if (EqPVoz != Estacion.Eqp_id)
                            {
                                EqPVoz = Estacion.Eqp_id;
                                textWritter.WriteStartElement("", "EQUIP_PHYSICAL", "");

                                textWritter.WriteStartElement("", "EQP_ID", "");
                                textWritter.WriteString(EqPVoz);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "TCS_TCS_ID", "");
                                textWritter.WriteString(Estacion.Tcs_id);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_CRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_LWRDATE", "");
                                textWritter.WriteString("2013-07-13T14:46:59-05:00");
                                textWritter.WriteEndElement();

                                // For mobile and portable stations the mapping differs: "Portátil"
                                // gives "PT", "Móvil" gives "MOBILE" and an empty string gives
                                // "FX". Null or any other text writes an empty EQP_EQUIP_TYPE.
                                string Tip = string.Empty;

                                if (Equipo.Tipo == "Portátil")
                                    Tip = "PT";

                                if (Equipo.Tipo == "Móvil")
                                    Tip = "MOBILE";

                                if (Equipo.Tipo == "")
                                    Tip = "FX";

                                textWritter.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                                textWritter.WriteString(Tip);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                                textWritter.WriteString(Equipo.Codigo);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_PROD", "");
                                textWritter.WriteString(Equipo.Marca);
                                textWritter.WriteEndElement();


                                // Only the mobile and portable physical records carry
                                // EQP_TYPE_APROV_NO, and it comes before the model element rather
                                // than after it.
                                textWritter.WriteStartElement("", "EQP_TYPE_APROV_NO", "");
                                textWritter.WriteString("1");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                                textWritter.WriteString(Equipo.Modelo);
                                textWritter.WriteEndElement();

                                //SE GRABA W POR DEFECTO
                                textWritter.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                                textWritter.WriteString("W");
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                                textWritter.WriteString("1520");
                                textWritter.WriteEndElement();

                                textWritter.WriteEndElement(); //Cierre de llaves Equipos físicos.
                            }
                        }
                    }
                }
                #endregion

                //Equipo recepción y transmisión.
                #region Equipo recepcion y transmisión
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    int Erx = 1;

                    // EQUIP_RECEIVER is written for each receiver station (Equip_type "R") that
                    // has an Erx_id. ERX_MPL and ERX_MIN_SENSE are fixed literals, not derived
                    // from the station or its equipment.
                    if (Estacion.Equip_type == "R" && Estacion.Erx_id != null)
                    {
                        textWritter.WriteStartElement("", "EQUIP_RECEIVER", "");

                        textWritter.WriteStartElement("", "ERX_ID", "");
                        textWritter.WriteString(Estacion.Erx_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                        textWritter.WriteString(Estacion.Eq_id);
                        textWritter.WriteEndElement();
                        
                        textWritter.WriteStartElement("", "ERX_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:48:25-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_LWRDATE", "");
                        textWritter.WriteString("2013-07-27T11:23:24-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MPL", "");
                        textWritter.WriteString("0.00000000000000245");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MPL_DUNIT", "");
                        textWritter.WriteString("dBm");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MIN_SENSE", "");
                        textWritter.WriteString("0.0010839269140212");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MIN_SENSE_DUNIT", "");
                        textWritter.WriteString("uV");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement();
                    }

                    //Registro 5F.
                    if (Estacion.Equip_type == "T" && Estacion.Etx_id == "2395" && Erx == 1)
                    {
                        // A transmitter whose Etx_id is "2395" also gets a receiver record with a
                        // fixed ERX_ID and EQ_EQ_ID "2397". This ties it to the extra EQUIPMENT
                        // record written above.
                        textWritter.WriteStartElement("", "EQUIP_RECEIVER", "");

                        textWritter.WriteStartElement("", "ERX_ID", "");
                        textWritter.WriteString("2399");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                        textWritter.WriteString("2397");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:48:25-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_LWRDATE", "");
                        textWritter.WriteString("2013-07-27T11:23:24-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MPL", "");
                        textWritter.WriteString("0.00000000000000245");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MPL_DUNIT", "");
                        textWritter.WriteString("dBm");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MIN_SENSE", "");
                        textWritter.WriteString("0.0010839269140212");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ERX_MIN_SENSE_DUNIT", "");
                        textWritter.WriteString("uV");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement();

                        Erx++;
                    }
                }

                // Transmitters are written in a separate pass after all receivers, so every
                // EQUIP_RECEIVER comes before every EQUIP_TRANSMITTER in the file, whatever the
                // station order.
                foreach (IdsMT Estacion in Persistencia.CircuitosIds5A[cir].ListaDatosPorEstacion)
                {
                    if (Estacion.Equip_type == "T" && Estacion.Etx_id != null)
                    {
                        textWritter.WriteStartElement("", "EQUIP_TRANSMITTER", "");
                        textWritter.WriteStartElement("", "ETX_ID", "");
                        textWritter.WriteString(Estacion.Etx_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "EQ_EQ_ID", "");
                        textWritter.WriteString(Estacion.Eq_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ETX_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:48:25-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ETX_LWRDATE", "");
                        textWritter.WriteString("2013-07-27T11:23:24-05:00");
                        textWritter.WriteEndElement();

                        //Campo fijo
                        textWritter.WriteStartElement("", "ETX_POW_TYPE", "");
                        textWritter.WriteString("I");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ETX_EQ_OUTPUT", "");
                        // Output power comes from the circuit's first Lista5A entry and is written
                        // as entered, without the comma-to-dot replacement. Every transmitter in
                        // the file therefore shows the same power.
                        textWritter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].PotenciaSalida);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ETX_EQ_OUTPUT_DUNIT", "");
                        textWritter.WriteString("W");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement(); //Cierre de llaves Equipos transmisión.
                    }
                }
                #endregion

                //VAlores fijos
                #region Valores fijos

                String usoFrecuencias = Fn.ValorUsoFrecuencias();
                // The payment category and licence category come from Funciones calls that take no
                // input from this method.
                String Cat = Fn.ValorTipoUsoMt();

                // LICENCE links the concessionaire address, through AD_AD_ID equal to the first
                // ADDRESS's AD_ID, to the licence id shared with APPLICATION.
                textWritter.WriteStartElement("", "LICENCE", "");

                textWritter.WriteStartElement("", "LI_ID", "");
                textWritter.WriteString("10410");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AD_AD_ID", "");
                textWritter.WriteString(Persistencia.Lista1A[0].IdConsecionario);
                textWritter.WriteEndElement();

                // LI_REQ_DATE is skipped when FechaTramite is null or empty. Otherwise a fixed
                // time and UTC offset are appended, so FechaTramite must hold only a
                // year-month-day date to form a full timestamp like the other date fields.
                if (Persistencia.Lista1A[0].FechaTramite != null && Persistencia.Lista1A[0].FechaTramite != "")
                {
                    textWritter.WriteStartElement("", "LI_REQ_DATE", "");
                    textWritter.WriteString(Persistencia.Lista1A[0].FechaTramite + "T12:00:00-05:00");
                    textWritter.WriteEndElement();
                }                

                textWritter.WriteStartElement("", "LI_PAY_CATEGORY", "");
                textWritter.WriteString(usoFrecuencias);
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "LI_CAT", "");
                textWritter.WriteString(Cat);
                textWritter.WriteEndElement();

                // A temporary frequency request gets LI_PERIOD "90", LI_PERIOD_CAT "T" and
                // LI_PERIOD_UNIT "1". Every other value, including an unmatched ObjetoSolicitud,
                // writes only LI_PERIOD_UNIT "6". The test uses the same exact string as the
                // AP_CATEGORY mapping.
                if (Persistencia.Lista1A[0].ObjetoSolicitud == "Frecuencias Temporales")
                {
                    textWritter.WriteStartElement("", "LI_PERIOD", "");
                    textWritter.WriteString("90");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "LI_PERIOD_CAT", "");
                    textWritter.WriteString("T");
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "LI_PERIOD_UNIT", "");
                    textWritter.WriteString("1");
                    textWritter.WriteEndElement();
                }                
                else
                {
                    //Campo fijo
                    textWritter.WriteStartElement("", "LI_PERIOD_UNIT", "");
                    textWritter.WriteString("6");
                    textWritter.WriteEndElement();
                }

                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                textWritter.WriteString("1520");
                textWritter.WriteEndElement();

                textWritter.WriteEndElement(); //Cierre de llaves licence.
                #endregion

                //Datos de sitio.
                #region Datos de sitio
                string estructuraAnterior = string.Empty;
                // SITE_DATA walks the distinct structure codes again but searches L2Aux.
                // estructuraAnterior plays the same role as Repeated above, so each code yields at
                // most one SITE_DATA, taken from the first matching L2Aux entry.
                foreach (string estructura in EstructurasRegistradas.Distinct())
                {
                    for (int i = 0; i < L2Aux.Count; i++)
                    {
                        if (L2Aux[i].RegistroEstructura == estructura && estructura != estructuraAnterior)
                        {

                            estructuraAnterior = estructura;
                            // ValorEstructura receives the matched record's position in the
                            // original Persistencia.Lista2A, found with IndexOf, not its index i
                            // in L2Aux. IndexOf returns -1 when no element of Lista2A equals the
                            // L2Aux entry.
                            string tipoEstructura = Fn.ValorEstructura(Persistencia.Lista2A.IndexOf(L2Aux[i]));

                            textWritter.WriteStartElement("", "SITE_DATA", "");

                            textWritter.WriteStartElement("", "SID_ID", "");
                            textWritter.WriteString(L2Aux[i].SidId);
                            textWritter.WriteEndElement();

                            //Campo fijo
                            textWritter.WriteStartElement("", "SID_CRDATE", "");
                            textWritter.WriteString("2013-07-12T14:54:02-05:00");
                            textWritter.WriteEndElement();

                            //Campo fijo
                            textWritter.WriteStartElement("", "SID_LWRDATE", "");
                            textWritter.WriteString("2013-07-12T14:54:02-05:00");
                            textWritter.WriteEndElement();

                            // Longitude is written as separate degree, minute and second elements,
                            // each passed through ReemplazarComas. Its hemisphere is always the
                            // literal "W", while latitude below copies its hemisphere as stored in
                            // UbicacionLatitud.
                            textWritter.WriteStartElement("", "SID_LONG_DEG", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].GradoLongitud));
                            textWritter.WriteEndElement();

                            //Campo fijo
                            textWritter.WriteStartElement("", "SID_LONG_E_W", "");
                            textWritter.WriteString("W");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LONG_MIN", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].MinutoLongitud));
                            textWritter.WriteEndElement();


                            textWritter.WriteStartElement("", "SID_LONG_SEC", "");
                            // Every apostrophe is stripped after ReemplazarComas, so a seconds
                            // value entered with a trailing ' mark is written without it. Latitude
                            // seconds get the same treatment.
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].SegundoLongitud).Replace("'",""));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LAT_DEG", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].GradoLatitud));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LAT_N_S", "");
                            textWritter.WriteString(L2Aux[i].UbicacionLatitud);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LAT_MIN", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].MinutoLatitud));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LAT_SEC", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].SegundoLatitud).Replace("'", ""));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_H_NN", "");
                            textWritter.WriteString(Fn.ReemplazarComas(L2Aux[i].AlturaEstructura));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LOC", "");
                            textWritter.WriteString(tipoEstructura);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_COMMENT", "");
                            textWritter.WriteString("OK");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_IS_ARCHIVE", "");
                            textWritter.WriteString("N");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_COST_CATEGORY", "");
                            textWritter.WriteString("1");  //Campo fijo.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_CAT1", "");
                            textWritter.WriteString("1");  //Campo fijo.
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_NOISE_CODE", "");
                            textWritter.WriteString("3");  //Campo fijo.
                            textWritter.WriteEndElement();

                            // SID_SITE_IDENT is written only when CodigoEstructura is longer than
                            // four characters. A null CodigoEstructura throws
                            // NullReferenceException on Length.
                            if (L2Aux[i].CodigoEstructura.Length > 4)
                            {
                                textWritter.WriteStartElement("", "SID_SITE_IDENT", "");
                                textWritter.WriteString(L2Aux[i].CodigoEstructura);
                                textWritter.WriteEndElement();
                            }
                            
                            textWritter.WriteStartElement("", "SID_LONG", "");
                            // SID_LONG and SID_LAT are single values computed by Funciones from
                            // the whole L2Aux record. They are turned to text with the current
                            // culture's ToString and then passed through ReemplazarComas.
                            textWritter.WriteString(Fn.ReemplazarComas(Fn.ConvertirLongitud(L2Aux[i]).ToString()));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_LAT", "");
                            textWritter.WriteString(Fn.ReemplazarComas(Fn.ConvertirLatitud(L2Aux[i]).ToString()));
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.
                        }
                    }
                }

                // TEC_COMP_COMMON is written once, with a fixed TCC_ID. Its network name and
                // service type depend only on the circuit's ModoOperacion.
                textWritter.WriteStartElement("", "TEC_COMP_COMMON", "");
                textWritter.WriteStartElement("", "TCC_ID", "");
                textWritter.WriteString("17728");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "AP_AP_ID", "");
                textWritter.WriteString("10410");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "TCC_CRDATE", "");
                textWritter.WriteString("2013-07-27T11:23:24-05:00");
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("", "TCC_LWRDATE", "");
                textWritter.WriteString("2013-07-27T11:23:24-05:00");
                textWritter.WriteEndElement();

                // An exact match on "Símplex", accent included, gives TCC_NW_NAME "1" and service
                // type "Simplex". Any other mode, null included, gives "2" and "NA".
                if (Persistencia.Circuitos5A[cir].Lista5A[0].ModoOperacion == "Símplex")
                {
                    textWritter.WriteStartElement("", "TCC_NW_NAME", "");
                    textWritter.WriteString("1"); //Campo fijo
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "TCC_NW_SERVICE_TYPE", "");
                    textWritter.WriteString("Simplex"); //Campo fijo
                    textWritter.WriteEndElement();
                }
                else
                {
                    textWritter.WriteStartElement("", "TCC_NW_NAME", "");
                    textWritter.WriteString("2"); //Campo fijo
                    textWritter.WriteEndElement();

                    textWritter.WriteStartElement("", "TCC_NW_SERVICE_TYPE", "");
                    textWritter.WriteString("NA"); //Campo fijo
                    textWritter.WriteEndElement();
                }

                

                textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                textWritter.WriteString("1520");
                textWritter.WriteEndElement();

                textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.

                // Rep holds the last TCS id written and is shared by the fixed and mobile site
                // loops below, so a mobile station whose Tcs_id equals the last fixed one is
                // skipped. Rp, Fi, Mv and Pt count repeater, fixed, mobile and portable sites
                // separately from 1. Sv stays 1 until some site writes TCS_AREA_DESC.
                string Rep = string.Empty;
                int Rp = 1;
                int Fi = 1;
                int Mv = 1;
                int Pt =1;
                int Sv = 1;

                // Writes TEC_COMP_SITE for fixed and repeater stations. A station is written when
                // some Lista2A record has the same TcsId and its Tcs_id differs from the last one
                // written. Setting Rep inside the inner loop keeps a station from being written
                // once per matching Lista2A record.
                foreach (IdsMT Estacion in FijasAyudVideo)                
                {
                    foreach (Clase_2A Ubicacion in Persistencia.Lista2A)
                    {
                        if (Estacion.Tcs_id == Ubicacion.TcsId && Estacion.Tcs_id != Rep)
                        {
                            Rep = Estacion.Tcs_id;
                            textWritter.WriteStartElement("", "TEC_COMP_SITE", "");

                            textWritter.WriteStartElement("", "TCS_ID", "");
                            textWritter.WriteString(Estacion.Tcs_id);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AP_AP_ID", "");
                            textWritter.WriteString("10410");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "SID_SID_ID", "");
                            textWritter.WriteString(Estacion.Sid_id);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "AD_AD_ID_SI", "");
                            textWritter.WriteString(Estacion.Ad_id);
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "TCS_CRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:54-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "TCS_LWRDATE", "");
                            textWritter.WriteString("2013-07-13T14:46:59-05:00");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "TCS_TYPE", "");
                            textWritter.WriteString("1");
                            textWritter.WriteEndElement();

                            textWritter.WriteStartElement("", "TCS_NUM", "");
                            textWritter.WriteString("1");
                            textWritter.WriteEndElement();

                            if (Estacion.Tipo_Estacion == "REPETIDOR")
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                // Names are built from the type, "- 0" and the counter, so the
                                // first repeater is "REPETIDOR- 01" and the second "REPETIDOR-
                                // 02". Fixed sites follow the same pattern with Fi.
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 0" + Rp);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "TCS_REF_NUMBER", "");
                                textWritter.WriteString(Rp.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "TCS_AREA_DESC", "");
                                textWritter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                                textWritter.WriteEndElement();
                                // Every repeater writes the circuit province as TCS_AREA_DESC and
                                // bumps Sv. After any repeater has been written, later fixed and
                                // mobile sites get no area description.
                                Sv++;
                                Rp++;
                            }

                            if (Estacion.Tipo_Estacion == "FIJA")
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 0" + Fi);
                                textWritter.WriteEndElement();

                                textWritter.WriteStartElement("", "TCS_REF_NUMBER", "");
                                textWritter.WriteString(Fi.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                textWritter.WriteEndElement();
                                Fi++;

                                // A fixed site gets TCS_AREA_DESC only while Sv is still 1. With
                                // sites FIJA, FIJA only the first gets it. With REPETIDOR, FIJA
                                // only the repeater gets it. With FIJA, REPETIDOR both do, because
                                // repeaters write it unconditionally.
                                if (Sv == 1)
                                {
                                    textWritter.WriteStartElement("", "TCS_AREA_DESC", "");
                                    textWritter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                                    textWritter.WriteEndElement();
                                    Sv++;
                                }
                            }

                            textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                            textWritter.WriteString("1520");
                            textWritter.WriteEndElement();

                            textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.
                        }
                    }
                }

                // Mobile and portable sites are not matched against Lista2A. They write no
                // SID_SID_ID or AD_AD_ID_SI, and TCS_NUM is "2" instead of "1". They need only a
                // non-null Tcs_id that differs from the last one written.
                foreach (IdsMT Estacion in TransFijasRtxVoz)
                {
                    if (Estacion.Tcs_id != null && Estacion.Tcs_id != Rep)
                    {
                        Rep = Estacion.Tcs_id;
                        textWritter.WriteStartElement("", "TEC_COMP_SITE", "");

                        textWritter.WriteStartElement("", "TCS_ID", "");
                        textWritter.WriteString(Estacion.Tcs_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "AP_AP_ID", "");
                        textWritter.WriteString("10410");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:54-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_LWRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:59-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_TYPE", "");
                        textWritter.WriteString("1");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_NUM", "");
                        textWritter.WriteString("2");
                        textWritter.WriteEndElement();

                        if (Estacion.Tipo_Estacion == "MOVIL")
                        {
                            // Mobile names are padded to three digits by range: Mv 7 gives "MOVIL-
                            // 007", 12 gives "MOVIL- 012" and 120 gives "MOVIL- 120". Only in this
                            // first branch (Mv below 10) can a mobile site write TCS_AREA_DESC,
                            // and only if none has been written yet.
                            if (Mv < 10)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 00" + Mv);
                                textWritter.WriteEndElement();
                                if (Sv == 1)
                                {
                                    textWritter.WriteStartElement("", "TCS_AREA_DESC", "");
                                    textWritter.WriteString(Persistencia.Circuitos5A[cir].Lista5A[0].Provincia);
                                    textWritter.WriteEndElement();
                                    Sv++;
                                }
                            }
                            if (Mv >= 10 && Mv < 100)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 0" + Mv);
                                textWritter.WriteEndElement();
                            }
                            if (Mv >= 100)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- " + Mv);
                                textWritter.WriteEndElement();
                            }
                            textWritter.WriteStartElement("", "TCS_REF_NUMBER", "");
                            textWritter.WriteString(Mv.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            textWritter.WriteEndElement();

                            // TCS_MMSI "G" is added for a mobile station whose Ean_id is "2391",
                            // except when exporting the first circuit (cir 0).
                            if (Estacion.Ean_id == "2391" && cir != 0)
                            {
                                textWritter.WriteStartElement("", "TCS_MMSI", "");
                                textWritter.WriteString("G");
                                textWritter.WriteEndElement();
                            }

                            Mv++;
                        }
                        // Portable sites use the same three-digit naming with their own counter
                        // Pt, for example "PORTATIL- 003". They never write TCS_AREA_DESC or
                        // TCS_MMSI.
                        if (Estacion.Tipo_Estacion == "PORTATIL")
                        {
                            if (Pt < 10)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 00" + Pt);
                                textWritter.WriteEndElement();                                
                            }
                            if (Pt >= 10 && Pt < 100)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- 0" + Pt);
                                textWritter.WriteEndElement();
                            }
                            if (Pt >= 100)
                            {
                                textWritter.WriteStartElement("", "TCS_NAME", "");
                                textWritter.WriteString(Estacion.Tipo_Estacion + "- " + Pt);
                                textWritter.WriteEndElement();
                            }
                            textWritter.WriteStartElement("", "TCS_REF_NUMBER", "");
                            textWritter.WriteString(Pt.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            textWritter.WriteEndElement();
                            Pt++;
                        }

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.
                    }
                }

                // TEC_COMP_SRV_CLS ids count up from the literal 123 across both loops below, one
                // per record written. Mobile and portable sites come first with category "MA",
                // then fixed and repeater sites with "AX". With two mobile sites and one fixed
                // site the ids are 123, 124 and 125.
                int Nw = 123;
                // Rep is reset so the first mobile site is not compared with the last
                // TEC_COMP_SITE id. It then carries over from the mobile loop into the fixed loop,
                // so a fixed station whose Tcs_id equals the last mobile one is skipped.
                Rep = string.Empty;
                foreach (IdsMT Estacion in TransFijasRtxVoz)
                {
                    if (Estacion.Tcs_id != null && Estacion.Tcs_id != Rep)
                    {
                        Rep = Estacion.Tcs_id;
                        textWritter.WriteStartElement("", "TEC_COMP_SRV_CLS", "");

                        textWritter.WriteStartElement("", "TCSC_ID", "");
                        textWritter.WriteString(Nw.ToString());
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_TCS_ID", "");
                        textWritter.WriteString(Estacion.Tcs_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:54-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_LWRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:59-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_S_CAT", "");
                        textWritter.WriteString("MA");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.

                        Nw++;
                    }
                }

                // Unlike the TEC_COMP_SITE pass, fixed and repeater service classes are not
                // matched against Lista2A. Any non-null Tcs_id that differs from the previous one
                // is written.
                foreach (IdsMT Estacion in FijasAyudVideo)
                {
                    if (Estacion.Tcs_id != null && Estacion.Tcs_id != Rep)
                    {
                        Rep = Estacion.Tcs_id;
                        textWritter.WriteStartElement("", "TEC_COMP_SRV_CLS", "");

                        textWritter.WriteStartElement("", "TCSC_ID", "");
                        textWritter.WriteString(Nw.ToString());
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCS_TCS_ID", "");
                        textWritter.WriteString(Estacion.Tcs_id);
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_CRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:54-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_LWRDATE", "");
                        textWritter.WriteString("2013-07-13T14:46:59-05:00");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "TCSC_S_CAT", "");
                        textWritter.WriteString("AX");
                        textWritter.WriteEndElement();

                        textWritter.WriteStartElement("", "ACD_ACD_ID", "");
                        textWritter.WriteString("1520");
                        textWritter.WriteEndElement();

                        textWritter.WriteEndElement(); //Cierre de llaves Datos de sitio.

                        Nw++;
                    }
                }
                #endregion

                // Closes the SPECTRAPLUS root opened at the start. This call ends the root only if
                // every record above closed all of the elements it opened.
                textWritter.WriteEndElement();

				//Write Xml with data
				textWritter.Flush();
			}
			catch (Exception ex)
			{
				// The exception is printed to the console and rethrown with throw;, which keeps
				// its stack trace, so the caller still sees the failure after the finally block
				// runs.
				Console.WriteLine("Exception: {0}", ex.ToString());
				throw;
			}
			finally
			{
                if (textWritter != null)
                {
                    // AsociacionIds is cleared whether the export succeeded or failed, so the next
                    // export starts with it empty. Close then releases the output file.
                    Persistencia.AsociacionIds.Clear();
				    textWritter.Close();
                }
            }
        }
    }
}
