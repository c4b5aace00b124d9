/*
 * Writes one XML document, rooted at SPECTRAPLUS, from the lists held in Persistencia, which must
 * be filled before the call. Sections come out in a fixed order: addresses, application, antennas
 * and their configurations, frequency lists, equipment, physical equipment, receivers,
 * transmitters, licence, links with their data and frequencies, sites, and technical components.
 * Point-to-point records are read from AsociarIds9A and per-circuit records from CircuitosIds9B,
 * and in each section the PP block is written before the 9B block. One Funciones instance derives
 * the helper lists and also carries FreqLo and FreqUp from each ValorFrecuenciaMdba call to the
 * reads that follow it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Has a single entry point. The instance keeps only the output path, so every value written
    /// comes from the shared Persistencia lists, from the Funciones helper, or from literals in the
    /// method body.
    /// </summary>
    internal class XML_MDBA
    {
        /// <summary>
        /// Output path, copied from the argument of ImprimirMdbaEnlaces and read only to open the
        /// writer, so each call replaces whatever an earlier call stored.
        /// </summary>
        private string _mStrFileName;

        /// <summary>
        /// Builds the whole document in one forward pass of XmlTextWriter calls. Each
        /// WriteStartElement must be matched by a WriteEndElement in the same order, or later
        /// records end up nested inside earlier ones. Lista1B must hold at least one entry, because
        /// index 0 feeds the first ADDRESS, the APPLICATION reference number and the LICENCE, and a
        /// missing entry makes the List indexer throw. Any exception inside the try is written to
        /// the console and rethrown, and the finally block clears Persistencia.AsociacionIds and
        /// closes the file in either case.
        /// </summary>
        public void ImprimirMdbaEnlaces(string path)
        {
            // Set to null first so the finally block has a defined value to test; the real writer
            // is assigned on the next lines, before the try opens.
            XmlTextWriter xmlOut = null;
            _mStrFileName = path;
            // The filename overload of XmlTextWriter creates the file at this path and truncates
            // an existing one. A null encoding makes the writer produce UTF-8 and leave the
            // encoding attribute out of the XML declaration.
            xmlOut = new XmlTextWriter(_mStrFileName, null);

            // This single instance is shared by every section below. ValorFrecuenciaMdba leaves
            // its parsed bounds in the FreqLo and FreqUp properties, so each section reads them
            // right after that call, before any other call on this object could replace them.
            var funciones = new Funciones();
            // Called here with its result discarded; AP_CATEGORY in the APPLICATION section makes
            // its own call and writes that return value.
            funciones.ValorObjetoSolicitud();

            // Each of these lists is replaced by the result of a Funciones call before it is read;
            // the empty instances only give the variables their element types.
            var equiposFisicosPp = new List<IdsPuntoPunto>();
            var receptoresPp = new List<IdsPuntoPunto>();
            var transmisoresPp = new List<IdsPuntoPunto>();
            var equiposPpPorSitio = new List<IdsPuntoPunto>();
            // receptores9B and transmisores9B are reassigned once per circuit, through
            // Receptores(j) and Transmisores(j), in the receiver, transmitter and 9B LINK_EQ
            // loops.
            var receptores9B = new List<Ids9B>();
            var transmisores9B = new List<Ids9B>();

            var lstRemoveDuplicates3A = new List<Clase_3A>();
            var lstRemuveEstructures = new List<Clase_2A>();

            // The EQUIP_ANTENNA section iterates this derived list, while both antenna
            // configuration sections iterate the full Persistencia.Lista3A, so an antenna left out
            // here can still be matched there.
            lstRemoveDuplicates3A = funciones.RemoveDuplicates(Persistencia.Lista3A);
            // SITE_DATA iterates this derived list, while the ADDRESS loop, both TEC_COMP_SITE
            // blocks and TEC_COMP_SRV_CLS read the full Persistencia.Lista2A instead.
            lstRemuveEstructures = funciones.RemoveEstructures(Persistencia.Lista2A);
            // Derived from AsociarIds9A and used only to drive the PP EQUIP_PHYSICAL records.
            equiposFisicosPp = funciones.RemoveEquiposPp(Persistencia.AsociarIds9A);
            // The transmitter and receiver lists feed the EQUIP_TRANSMITTER and EQUIP_RECEIVER
            // records and are scanned again in LINK_EQ, where an association's Etx_id or Erx_id is
            // matched against their entries.
            transmisoresPp = funciones.TransmisoresPP();
            receptoresPp = funciones.ReceptoresPP();
            // Built by the same call on the same list as equiposFisicosPp, but held in its own
            // variable and used only for the PP TEC_COMP_SITE records.
            equiposPpPorSitio = funciones.RemoveEquiposPp(Persistencia.AsociarIds9A);

            try
            {
                // Indentation is the number of IndentChar characters per nesting level, six here.
                // Turning Namespaces off disables namespace handling, which agrees with the empty
                // prefix and namespace arguments passed to every WriteStartElement below.
                xmlOut.Formatting = Formatting.Indented;
                xmlOut.Indentation = 6;
                xmlOut.Namespaces = false;

                // Writes the XML declaration. It has to be the first write, since the writer
                // refuses it once any content has been produced.
                xmlOut.WriteStartDocument();
                // Root element. It stays open through every section and is closed just before
                // Flush, so every record written below is its child.
                xmlOut.WriteStartElement("", "SPECTRAPLUS", "");

                //ADDRESS1
                xmlOut.WriteStartElement("", "ADDRESS", "");
                // The first ADDRESS describes the holder from Lista1B[0]. Every record element in
                // the document ends with an ACD_ACD_ID carrying the same literal, so changing that
                // value means changing it in every section.
                xmlOut.WriteStartElement("", "AD_ID", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].IdConsecionario);
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("", "AD_CRDATE", "");
                // Creation and last-write stamps here are fixed literals, not the current time;
                // this holds for every CRDATE and LWRDATE element in the document.
                xmlOut.WriteString("2013-04-06T11:48:38-05:00");
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("", "AD_LWRDATE", "");
                xmlOut.WriteString("2013-07-27T11:11:56-05:00");
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("", "AD_COMPANY", "");
                // ToUpper without a culture argument uses the current culture, so the uppercased
                // text can differ between machines with different regional settings; a null field
                // throws here.
                xmlOut.WriteString(Persistencia.Lista1B[0].NombreEmpresa.ToUpper());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_STREET", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].DireccionEmpresa.ToUpper());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_CITY", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].CiudadEmpresa.ToUpper());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_COUNTY", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].ProvinciaEmpresa.ToUpper());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_DISTRICT", "");
                // AD_DISTRICT is filled from CiudadEmpresa, the same field already written to
                // AD_CITY.
                xmlOut.WriteString(Persistencia.Lista1B[0].CiudadEmpresa.ToUpper());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_PHONE", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].TelefonoEmpresa);
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_E_MAIL", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].MailRepresentante);
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_TYPE", "");
                xmlOut.WriteString("S");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_MAN_NUMBER", "");
                // AD_MAN_NUMBER, AD_PHONE and AD_E_MAIL are written exactly as stored in
                // Lista1B[0], with no case change.
                xmlOut.WriteString(Persistencia.Lista1B[0].AdManNumber);
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_IS_ARCHIVE", "");
                xmlOut.WriteString("N");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_TAX_ADMIN_NUM", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].Ruc);
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_CAT1", "");
                xmlOut.WriteString("JUR");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_DATA_PRIVACY", "");
                xmlOut.WriteString("0");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_UPDATE_STATUS", "");
                xmlOut.WriteString("A");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_DELIVERY_TYPE", "");
                xmlOut.WriteString("1");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_MORSE", "");
                xmlOut.WriteString("0");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_USE_SIGNATURE", "");
                xmlOut.WriteString("0");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_USE_STAMP", "");
                xmlOut.WriteString("0");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                xmlOut.WriteString("1989");
                xmlOut.WriteEndElement();

                xmlOut.WriteEndElement();
                //FIN ADDRESS1

                //ADDRESS2
                for (var i = 0; i < Persistencia.Lista2A.Count; i++)
                {
                    // One ADDRESS per entry of the full Lista2A, so repeated structures give
                    // repeated addresses here even though SITE_DATA uses the filtered list.
                    // SID_SID_ID links each address to the SITE_DATA record whose SID_ID holds the
                    // same SidId.
                    xmlOut.WriteStartElement("", "ADDRESS", "");

                    xmlOut.WriteStartElement("", "AD_ID", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].IdEstructura);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_SID_ID", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].SidId);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_LWRDATE", "");
                    xmlOut.WriteString("2013-07-27T11:12:41-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_COMPANY", "");
                    // The company name is written as stored, without the ToUpper applied in the
                    // first ADDRESS.
                    xmlOut.WriteString(Persistencia.Lista1B[0].NombreEmpresa);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_STREET", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].Localidad.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_CITY", "");
                    // Parroquia feeds both AD_CITY and AD_SUBURB, while Canton goes to AD_DISTRICT
                    // and Localidad to AD_STREET.
                    xmlOut.WriteString(Persistencia.Lista2A[i].Parroquia.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_COUNTY", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].Provincia.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_DISTRICT", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].Canton.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_SUBURB", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].Parroquia.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_TYPE", "");
                    xmlOut.WriteString("S");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_IS_ARCHIVE", "");
                    xmlOut.WriteString("N");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_DATA_PRIVACY", "");
                    xmlOut.WriteString("0");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_DELIVERY_TYPE", "");
                    xmlOut.WriteString("1");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_MORSE", "");
                    xmlOut.WriteString("0");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_USE_SIGNATURE", "");
                    xmlOut.WriteString("0");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "AD_USE_STAMP", "");
                    xmlOut.WriteString("0");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();


                    xmlOut.WriteEndElement();
                }

                //FIN ADDRESS2

                // APPLICATION
                xmlOut.WriteStartElement("", "APPLICATION", "");

                // The literal written as AP_ID appears again as AP_AP_ID in every EQUIPMENT,
                // TEC_COMP_COMMON and TEC_COMP_SITE record; those copies are independent strings,
                // so changing one without the others breaks the match.
                xmlOut.WriteStartElement("", "AP_ID", "");
                xmlOut.WriteString("21433");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_ID_SRC_EXTERN", "");
                xmlOut.WriteString("AVIS");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "SV_SV_ID", "");
                xmlOut.WriteString("2"); //TIPO DE TRAMITE
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "SS_SS_ID", "");
                xmlOut.WriteString("209"); //OBJETO SOLICITUD
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "LI_LI_ID", "");
                // LI_LI_ID repeats the literal that the LICENCE section writes as LI_ID, which
                // links the application to that licence record.
                xmlOut.WriteString("21432");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_NAME", "");
                xmlOut.WriteString("0021433");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_REQUEST_TYPE", "");
                xmlOut.WriteString("N");
                xmlOut.WriteEndElement();

                // AP_REF_NUMBER is written only when NumeroTramite is neither null nor empty;
                // otherwise the element is left out entirely rather than written empty.
                if (Persistencia.Lista1B[0].NumeroTramite != null && Persistencia.Lista1B[0].NumeroTramite != "")
                {
                    xmlOut.WriteStartElement("", "AP_REF_NUMBER", "");
                    xmlOut.WriteString(Persistencia.Lista1B[0].NumeroTramite);
                    xmlOut.WriteEndElement();
                }


                xmlOut.WriteStartElement("", "AP_CATEGORY", "");
                // Makes a second call to ValorObjetoSolicitud and writes its return value as the
                // application category.
                xmlOut.WriteString(funciones.ValorObjetoSolicitud());
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_VERSION", "");
                xmlOut.WriteString("1");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_VERSION_SUB", "");
                xmlOut.WriteString("AVIS");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                xmlOut.WriteString("1989");
                xmlOut.WriteEndElement();

                xmlOut.WriteEndElement();
                // FIN APPLICATION


                //EQUIP_ANTENNA
                for (var i = 0; i < lstRemoveDuplicates3A.Count(); i++)
                {
                    // One EQUIP_ANTENNA per entry of the derived antenna list.
                    List<long> vs = new List<long>();
                    // ValorFrecuenciaMdba parses this antenna's RangoFrecuencias and leaves the
                    // bounds in FreqLo and FreqUp; copying them into vs straight away makes vs[0]
                    // the lower bound and vs[1] the upper one for this antenna.
                    funciones.ValorFrecuenciaMdba(lstRemoveDuplicates3A[i].RangoFrecuencias);
                    vs.Add(funciones.FreqLo);
                    vs.Add(funciones.FreqUp);

                    // Gain text is split on single spaces into a number and a unit. For "15 dbi"
                    // the parts are "15" and "dbi"; for "12,5 dbd" EAN_GAIN becomes "12.5" once
                    // the comma is replaced by a point. Two spaces in a row produce an empty part
                    // between them.
                    var ganancia = lstRemoveDuplicates3A[i].Ganancia.Split(' ');

                    xmlOut.WriteStartElement("", "EQUIP_ANTENNA", "");

                    xmlOut.WriteStartElement("", "EAN_ID", "");
                    // EAN_ID takes IdMarca, and EAN_NAME, EAN_MANUFACTURE and EAN_VARIANT take
                    // Modelo, Marca and Impedancia from the same antenna entry.
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].IdMarca);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:54-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_LWRDATE", "");
                    xmlOut.WriteString("2013-07-23T09:08:22-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_NAME", "");
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].Modelo);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_TYPE", "");
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].Tipo.ToUpper());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_GAIN", "");
                    xmlOut.WriteString(ganancia[0].Replace(",", "."));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_MANUFACTURE", "");
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].Marca);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_VARIANT", "");
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].Impedancia);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_IS_ARCHIVE", "");
                    xmlOut.WriteString("N");
                    xmlOut.WriteEndElement();

                    try
                    {
                        if (ganancia[1] == "dbi")
                        {
                            xmlOut.WriteStartElement("", "EAN_REF_ANT", "");
                            xmlOut.WriteString("I");
                            xmlOut.WriteEndElement();
                        }

                        if (ganancia[1] == "dbd")
                        {
                            xmlOut.WriteStartElement("", "EAN_REF_ANT", "");
                            xmlOut.WriteString("E");
                            xmlOut.WriteEndElement();
                        }
                    }

                    catch (Exception)
                    {
                        throw;
                    }

                    xmlOut.WriteStartElement("", "EAN_FREQ_GAIN", "");
                    // EAN_FREQ_GAIN takes the lower bound and EAN_FREQ_GAIN_RX the upper one.
                    // String concatenation formats the long with the current culture, unlike the
                    // InvariantCulture formatting used in the frequency-list and equipment
                    // sections.
                    xmlOut.WriteString("" + vs[0]);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_FREQ_GAIN_DUNIT", "");
                    xmlOut.WriteString("MHz");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_FREQ_GAIN_RX", "");
                    xmlOut.WriteString("" + vs[1]);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_FREQ_GAIN_RX_DUNIT", "");
                    xmlOut.WriteString("MHz");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_COMMENT", "");
                    xmlOut.WriteString("REF");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EAN_ANT_IDENT", "");
                    xmlOut.WriteString(lstRemoveDuplicates3A[i].EanIdent);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();
                }
                //FIN EQUIP_ANTENNA

                //EQUIP_ANTENNA_CONFIG PP
                foreach (var asociarids in Persistencia.AsociarIds9A)
                {
                    // Each association record is paired with every Lista3A entry whose Codigo
                    // equals its Antena, so one association yields zero, one or several
                    // EQUIP_ANTENNA_CONFIG records depending on how many antennas share that code.
                    foreach (var lista3A in Persistencia.Lista3A)
                    {
                        if (asociarids.Antena == lista3A.Codigo)
                        {
                            xmlOut.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");

                            xmlOut.WriteStartElement("", "EAC_ID", "");
                            // All three IDs come from the association record itself; EAN_EAN_ID is
                            // its Ean_id, not a value read from the matched antenna entry.
                            xmlOut.WriteString(asociarids.Eac_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                            xmlOut.WriteString(asociarids.Eq_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EAN_EAN_ID", "");
                            xmlOut.WriteString(asociarids.Ean_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EAC_CRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:53:23-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EAC_LWRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:53:24-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EAC_AN_H", "");
                            // Height has its comma replaced by a point, so "30,5" is written as
                            // "30.5"; a null Altura throws here.
                            xmlOut.WriteString(lista3A.Altura.Replace(",", "."));
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EAC_AN_POL", "");
                            // Only the first character of Polarizacion is written, so "Vertical"
                            // gives "V"; an empty string makes Substring throw
                            // ArgumentOutOfRangeException.
                            xmlOut.WriteString(lista3A.Polarizacion.Substring(0, 1));
                            xmlOut.WriteEndElement();

                            // Azimuth and elevation are optional, and an empty string skips the
                            // element. A null value is not equal to string.Empty, so it passes
                            // this test and is handed to ReemplazarComas.
                            if (lista3A.Azimut != string.Empty)
                            {
                                xmlOut.WriteStartElement("", "EAC_AN_AZI", "");
                                xmlOut.WriteString(funciones.ReemplazarComas(lista3A.Azimut));
                                xmlOut.WriteEndElement();
                            }
                            if (lista3A.Angulo != string.Empty)
                            {
                                xmlOut.WriteStartElement("", "EAC_AN_ELEV", "");
                                xmlOut.WriteString(funciones.ReemplazarComas(lista3A.Angulo));
                                xmlOut.WriteEndElement();
                            }

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();
                        }
                    }
                }

                //FIN EQUIP_ANTENNA_CONFIG PP

                //EQUIP_ANTENNA_CONFIG 9B
                for (var j = 0; j < Persistencia.CircuitosIds9B.Count; j++)
                {
                    // Same record layout as the PP block, driven by every entry of every circuit's
                    // ListaDatosPor9B and matched against the full Lista3A by Antena and Codigo.
                    foreach (var idscircuitos in Persistencia.CircuitosIds9B[j].ListaDatosPor9B)
                    {
                        foreach (var lista3A in Persistencia.Lista3A)
                        {
                            if (idscircuitos.Antena == lista3A.Codigo)
                            {
                                xmlOut.WriteStartElement("", "EQUIP_ANTENNA_CONFIG", "");

                                xmlOut.WriteStartElement("", "EAC_ID", "");
                                xmlOut.WriteString(idscircuitos.Eac_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                                xmlOut.WriteString(idscircuitos.Eq_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EAN_EAN_ID", "");
                                xmlOut.WriteString(idscircuitos.Ean_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EAC_CRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:53:23-05:00 ");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EAC_LWRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:53:24-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EAC_AN_H", "");
                                xmlOut.WriteString(lista3A.Altura.Replace(",", "."));
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EAC_AN_POL", "");
                                xmlOut.WriteString(lista3A.Polarizacion.Substring(0, 1));
                                xmlOut.WriteEndElement();

                                if (lista3A.Azimut != string.Empty)
                                {
                                    xmlOut.WriteStartElement("", "EAC_AN_AZI", "");
                                    xmlOut.WriteString(funciones.ReemplazarComas(lista3A.Azimut));
                                    xmlOut.WriteEndElement();
                                }

                                if (lista3A.Angulo != string.Empty)
                                {
                                    xmlOut.WriteStartElement("", "EAC_AN_ELEV", "");
                                    xmlOut.WriteString(funciones.ReemplazarComas(lista3A.Angulo));
                                    xmlOut.WriteEndElement();
                                }

                                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                                xmlOut.WriteString("1989");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteEndElement();
                            }
                        }
                    }
                }

                //FIN EQUIP_ANTENNA_CONFIG 9B


                //EQUIP_FREQ_LIST PP
                foreach (var asociarids in Persistencia.AsociarIds9A)
                {
                    // One EQUIP_FREQ_LIST per association, with no matching against other lists.
                    // Freq is parsed by ValorFrecuenciaMdba, and only the lower bound, vs[0],
                    // reaches EFL_FREQ.
                    List<long> vs = new List<long>();
                    funciones.ValorFrecuenciaMdba(asociarids.Freq);
                    vs.Add(funciones.FreqLo);
                    vs.Add(funciones.FreqUp);

                    xmlOut.WriteStartElement("", "EQUIP_FREQ_LIST", "");

                    xmlOut.WriteStartElement("", "EFL_ID", "");
                    // EFL_ID comes from Efl_id. LINK_EQ_FREQ later writes Efl_efl_id and
                    // Efl_efl_rx_id, which are separate fields of the same record.
                    xmlOut.WriteString(asociarids.Efl_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                    xmlOut.WriteString(asociarids.Eq_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EFL_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EFL_LWRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EFL_FREQ", "");
                    // InvariantCulture keeps the digits free of regional formatting, so the
                    // written number does not depend on the machine's culture.
                    xmlOut.WriteString(vs[0].ToString(CultureInfo.InvariantCulture));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                    xmlOut.WriteString("MHz");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EFL_FREQ_UNIT", "");
                    xmlOut.WriteString("M");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();
                }

                //FIN EQUIP_FREQ_LIST PP

                //EQUIP_FREQ_LIST 9B
                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // Walks each circuit's records by index, writing one EQUIP_FREQ_LIST for each.
                    for (var i = 0; i < Persistencia.CircuitosIds9B[j].ListaDatosPor9B.Count(); i++)
                    {
                        List<long> vs = new List<long>();
                        List<long> vs4 = new List<long>();
                        funciones.ValorFrecuenciaMdba(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Freq);
                        vs.Add(funciones.FreqUp);
                        // vs4 receives FreqLo, and EFL_FREQ is written from vs4, so the 9B records
                        // carry the lower bound just as the PP ones do.
                        vs4.Add(funciones.FreqLo);

                        xmlOut.WriteStartElement("", "EQUIP_FREQ_LIST", "");

                        xmlOut.WriteStartElement("", "EFL_ID", "");
                        xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Efl_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                        xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Eq_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_CRDATE", "");
                        xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_LWRDATE", "");
                        xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_FREQ", "");
                        xmlOut.WriteString(vs4[0].ToString(CultureInfo.InvariantCulture));
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_FREQ_DUNIT", "");
                        xmlOut.WriteString("MHz");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_FREQ_UNIT", "");
                        xmlOut.WriteString("M");
                        xmlOut.WriteEndElement();
                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();
                    }
                }

                //FIN EQUIP_FREQ_LIST 9B

                //EQUIPMENT PP_TX_RX
                foreach (var asociarids in Persistencia.AsociarIds9A)
                {
                    // Each association is matched to every Lista4A entry whose NEquipo equals its
                    // Equipo, and each match writes one EQUIPMENT record.
                    foreach (var lista4A in Persistencia.Lista4A)
                    {
                        if (asociarids.Equipo == lista4A.NEquipo)
                        {
                            // This parse uses the equipment's RangoOpeeracion, not the
                            // association's Freq, so EQ_FREQ_LO and EQ_FREQ_UP describe the
                            // equipment's operating range while EQ_EQUIP_OTHER and EQ_FREQ_BAND
                            // come from Freq.
                            funciones.ValorFrecuenciaMdba(lista4A.RangoOpeeracion);

                            List<long> vs = new List<long>();
                            vs.Add(funciones.FreqLo);
                            vs.Add(funciones.FreqUp);

                            // Called only after vs has captured FreqLo and FreqUp, so any state
                            // this call leaves in the Funciones instance cannot change the bounds
                            // written below.
                            var bandaFrecuencia = funciones.ValorBandaFrecuenciasMdba(asociarids.Freq);

                            xmlOut.WriteStartElement("", "EQUIPMENT", "");

                            xmlOut.WriteStartElement("", "EQ_ID", "");
                            xmlOut.WriteString(asociarids.Eq_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_EQP_ID", "");
                            xmlOut.WriteString(asociarids.Eqp_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "AP_AP_ID", "");
                            xmlOut.WriteString("21433");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_CRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_LWRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                            // EQ_EQUIP_TYPE and EQ_EQUIP_OTHER come straight from the association
                            // record, the latter holding its raw Freq text.
                            xmlOut.WriteString(asociarids.Equip_type);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_EQUIP_OTHER", "");
                            xmlOut.WriteString(asociarids.Freq);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_COMMENT", "");
                            // EQ_COMMENT carries the equipment's Potencia after ReemplazarComas,
                            // so the power value is stored in the comment element.
                            xmlOut.WriteString(funciones.ReemplazarComas(lista4A.Potencia));
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FREQ_BAND", "");
                            xmlOut.WriteString(bandaFrecuencia);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_MULTIPLEX", "");
                            // EQ_MULTIPLEX takes TipoOperacion from the first Lista9A entry whose
                            // Eqp_Id1 or Eqp_Id2 equals this record's Eqp_id. First throws
                            // InvalidOperationException when nothing matches, and that ends the
                            // whole document through the outer catch.
                            xmlOut.WriteString(Persistencia.Lista9A.First(l => l.Eqp_Id1 == asociarids.Eqp_id || l.Eqp_Id2 == asociarids.Eqp_id).TipoOperacion);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_MODULATION", "");
                            xmlOut.WriteString(lista4A.Modulacion);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FREQ_LO", "");
                            xmlOut.WriteString(vs[0].ToString(CultureInfo.InvariantCulture));
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FREQ_LO_DUNIT", "");
                            xmlOut.WriteString("MHz");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FREQ_UP", "");
                            xmlOut.WriteString(vs[1].ToString(CultureInfo.InvariantCulture));
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FREQ_UP_DUNIT", "");
                            xmlOut.WriteString("MHz");
                            xmlOut.WriteEndElement();

                            // The diversity flags are fixed at 0 and the IF and transfer-rate
                            // units are fixed strings, the same for every equipment record.
                            xmlOut.WriteStartElement("", "EQ_FREQ_DIVERSITY", "");
                            xmlOut.WriteString("0");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_SPACE_DIVERSITY", "");
                            xmlOut.WriteString("0");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_ANGLE_DIVERSITY", "");
                            xmlOut.WriteString("0");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_POL_DIVERSITY", "");
                            xmlOut.WriteString("0");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_IF_DUNIT", "");
                            xmlOut.WriteString("Hz");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                            xmlOut.WriteString("MBit/s");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();
                        }
                    }
                }

                //FIN EQUIPMENT PP_TX_RX

                //EQUIPMENT 9B_TX_RX
                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // Same matching as the PP equipment block, run over every record of every
                    // circuit.
                    foreach (var idscircuitos in Persistencia.CircuitosIds9B[j].ListaDatosPor9B)
                    {
                        foreach (var lista4A in Persistencia.Lista4A)
                        {
                            if (idscircuitos.Equipo == lista4A.NEquipo)
                            {
                                funciones.ValorFrecuenciaMdba(lista4A.RangoOpeeracion);

                                List<long> vs = new List<long>();
                                vs.Add(funciones.FreqLo);
                                vs.Add(funciones.FreqUp);

                                var bandaFrecuencia = funciones.ValorBandaFrecuenciasMdba(idscircuitos.Freq);

                                xmlOut.WriteStartElement("", "EQUIPMENT", "");

                                xmlOut.WriteStartElement("", "EQ_ID", "");
                                xmlOut.WriteString(idscircuitos.Eq_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_EQP_ID", "");
                                xmlOut.WriteString(idscircuitos.Eqp_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "AP_AP_ID", "");
                                xmlOut.WriteString("21433");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_CRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_LWRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_EQUIP_TYPE", "");
                                xmlOut.WriteString(idscircuitos.Equip_type);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_EQUIP_OTHER", "");
                                xmlOut.WriteString(idscircuitos.Freq);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_COMMENT", "");
                                xmlOut.WriteString(funciones.ReemplazarComas(lista4A.Potencia));
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_BAND", "");
                                xmlOut.WriteString(bandaFrecuencia);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_MULTIPLEX", "");
                                // EQ_MULTIPLEX reads Circuito9B at the same index j as
                                // CircuitosIds9B, so both lists must line up circuit for circuit
                                // and that circuit's Lista9B must have an entry at index 0. All
                                // equipment records of one circuit share this value.
                                xmlOut.WriteString(Persistencia.Circuito9B[j].Lista9B[0].TipoOperacion);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_MODULATION", "");
                                xmlOut.WriteString(lista4A.Modulacion);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_LO", "");
                                xmlOut.WriteString(vs[0].ToString(CultureInfo.InvariantCulture));
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_LO_DUNIT", "");
                                xmlOut.WriteString("MHz");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_UP", "");
                                xmlOut.WriteString(vs[1].ToString(CultureInfo.InvariantCulture));
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_UP_DUNIT", "");
                                xmlOut.WriteString("MHz");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FREQ_DIVERSITY", "");
                                xmlOut.WriteString("0");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_SPACE_DIVERSITY", "");
                                xmlOut.WriteString("0");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_ANGLE_DIVERSITY", "");
                                xmlOut.WriteString("0");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_POL_DIVERSITY", "");
                                xmlOut.WriteString("0");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_IF_DUNIT", "");
                                xmlOut.WriteString("Hz");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQ_FS_TRANSFER_RATE_DUNIT", "");
                                xmlOut.WriteString("MBit/s");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                                xmlOut.WriteString("1989");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteEndElement();
                            }
                        }
                    }
                }

                //FIN EQUIPMENT 9B_TX_RX

                //EQUIPMENT_PHYSICAL PP_TX_RX
                foreach (var asociarids in equiposFisicosPp)
                {
                    // Iterates equiposFisicosPp instead of the full association list and matches
                    // Lista4A by NEquipo as the EQUIPMENT block does.
                    foreach (var lista4A in Persistencia.Lista4A)
                    {
                        if (asociarids.Equipo == lista4A.NEquipo)
                        {
                            xmlOut.WriteStartElement("", "EQUIP_PHYSICAL", "");

                            xmlOut.WriteStartElement("", "EQP_ID", "");
                            xmlOut.WriteString(asociarids.Eqp_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "TCS_TCS_ID", "");
                            // TCS_TCS_ID points at a TEC_COMP_SITE record written later with the
                            // same Tcs_id, so the two values must come from the same field to line
                            // up.
                            xmlOut.WriteString(asociarids.Tcs_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_CRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_LWRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                            xmlOut.WriteString("FX");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                            // Identity, maker and model come from the matched Lista4A entry's
                            // Codigo, Marca and Modelo, while the equipment type and approval
                            // number are literals.
                            xmlOut.WriteString(lista4A.Codigo);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_EQUIP_PROD", "");
                            xmlOut.WriteString(lista4A.Marca);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_TYPE_APROV_NO", "");
                            xmlOut.WriteString("1");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                            xmlOut.WriteString(lista4A.Modelo);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                            xmlOut.WriteString("W");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();
                        }
                    }
                }

                //FIN EQUIPMENT_PHYSICAL PP_TX_RX

                //EQUIPMENT_PHYSICAL 9B_TX_RX
                foreach (var circuito in Enumerable.Range(0, Persistencia.CircuitosIds9B.Count()))
                {
                    // Enumerable.Range yields 0 up to Count minus 1, so circuito is an ordinary
                    // circuit index. RemoveEquipos is applied to that circuit's records, and the
                    // same call on the same list also drives the 9B TEC_COMP_SITE loop.
                    foreach (var idscircuitos in funciones.RemoveEquipos(Persistencia.CircuitosIds9B[circuito].ListaDatosPor9B))
                    {
                        foreach (var lista4A in Persistencia.Lista4A)
                        {
                            if (idscircuitos.Equipo == lista4A.NEquipo)
                            {
                                xmlOut.WriteStartElement("", "EQUIP_PHYSICAL", "");

                                xmlOut.WriteStartElement("", "EQP_ID", "");
                                xmlOut.WriteString(idscircuitos.Eqp_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "TCS_TCS_ID", "");
                                xmlOut.WriteString(idscircuitos.Tcs_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_CRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_LWRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_EQUIP_TYPE", "");
                                xmlOut.WriteString("FX");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_EQUIP_IDENT", "");
                                xmlOut.WriteString(lista4A.Codigo);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_EQUIP_PROD", "");
                                xmlOut.WriteString(lista4A.Marca);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_TYPE_APROV_NO", "");
                                xmlOut.WriteString("1");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_EQUIP_MODEL", "");
                                xmlOut.WriteString(lista4A.Modelo);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "EQP_MAX_AGGREG_POW_DUNIT", "");
                                xmlOut.WriteString("W");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                                xmlOut.WriteString("1989");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteEndElement();
                            }
                        }
                    }
                }
                //FIN EQUIPMENT_PHYSICAL 9B_TX_RX

                //EQUIPMENT_RECEIVER
                for (var i = 0; i < receptoresPp.Count(); i++)
                {
                    // One EQUIP_RECEIVER per entry of receptoresPp. Its Erx_id is what LINK_EQ
                    // later compares with an association's Erx_id to write EQ_EQ_ID_RX.
                    xmlOut.WriteStartElement("", "EQUIP_RECEIVER", "");

                    xmlOut.WriteStartElement("", "ERX_ID", "");
                    xmlOut.WriteString(receptoresPp[i].Erx_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                    xmlOut.WriteString(receptoresPp[i].Eq_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ERX_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:48:25-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ERX_LWRDATE", "");
                    xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();
                }

                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // Receptores(j) is called again for each circuit, and its result replaces
                    // receptores9B. The 9B LINK_EQ loop repeats the call for the same j, so both
                    // places use what the method returns for that index.
                    receptores9B = funciones.Receptores(j);
                    for (var i = 0; i < receptores9B.Count(); i++)
                    {
                        xmlOut.WriteStartElement("", "EQUIP_RECEIVER", "");

                        xmlOut.WriteStartElement("", "ERX_ID", "");
                        xmlOut.WriteString(receptores9B[i].Erx_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                        xmlOut.WriteString(receptores9B[i].Eq_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ERX_CRDATE", "");
                        xmlOut.WriteString("2013-07-13T14:48:25-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ERX_LWRDATE", "");
                        xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();
                    }
                }
                //FIN EQUIPMENT_RECEIVER

                //EQUIPMENT_TRANSMITTER
                for (var i = 0; i < transmisoresPp.Count(); i++)
                {
                    // One EQUIP_TRANSMITTER per entry of transmisoresPp, whose Etx_id is matched
                    // later in LINK_EQ.
                    xmlOut.WriteStartElement("", "EQUIP_TRANSMITTER", "");

                    xmlOut.WriteStartElement("", "ETX_ID", "");
                    xmlOut.WriteString(transmisoresPp[i].Etx_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                    xmlOut.WriteString(transmisoresPp[i].Eq_id);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ETX_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:48:25-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ETX_LWRDATE", "");
                    xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                    xmlOut.WriteEndElement();

                    // ETX_POW_TYPE is a fixed literal in every transmitter record, PP or 9B.
                    xmlOut.WriteStartElement("", "ETX_POW_TYPE", "");
                    xmlOut.WriteString("I");
                    xmlOut.WriteEndElement();

                    // ETX_EQ_OUTPUT is skipped when Potencia is empty or null; both tests are
                    // plain string equality, so a null value does not throw. When present, "2,5"
                    // is written as "2.5". ETX_EQ_OUTPUT_DUNIT is written either way.
                    if (transmisoresPp[i].Potencia != string.Empty && transmisoresPp[i].Potencia != null)
                    {
                        xmlOut.WriteStartElement("", "ETX_EQ_OUTPUT", "");
                        xmlOut.WriteString(transmisoresPp[i].Potencia.Replace(',', '.'));
                        xmlOut.WriteEndElement();
                    }

                    xmlOut.WriteStartElement("", "ETX_EQ_OUTPUT_DUNIT", "");
                    xmlOut.WriteString("mW");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();
                }

                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // Transmisores(j) replaces transmisores9B for each circuit before its records
                    // are written.
                    transmisores9B = funciones.Transmisores(j);
                    for (var i = 0; i < transmisores9B.Count(); i++)
                    {
                        xmlOut.WriteStartElement("", "EQUIP_TRANSMITTER", "");

                        xmlOut.WriteStartElement("", "ETX_ID", "");
                        xmlOut.WriteString(transmisores9B[i].Etx_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EQ_EQ_ID", "");
                        xmlOut.WriteString(transmisores9B[i].Eq_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ETX_CRDATE", "");
                        xmlOut.WriteString("2013-07-13T14:48:25-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ETX_LWRDATE", "");
                        xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ETX_POW_TYPE", "");
                        xmlOut.WriteString("I");
                        xmlOut.WriteEndElement();

                        if (transmisores9B[i].Potencia != string.Empty && transmisores9B[i].Potencia != null)
                        {
                            xmlOut.WriteStartElement("", "ETX_EQ_OUTPUT", "");
                            xmlOut.WriteString(transmisores9B[i].Potencia.Replace(',', '.'));
                            xmlOut.WriteEndElement();
                        }

                        xmlOut.WriteStartElement("", "ETX_EQ_OUTPUT_DUNIT", "");
                        xmlOut.WriteString("mW");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();
                    }
                }
                //FIN EQUIPMENT_TRANSMITTER

                //LICENSE

                var clase = funciones.ValorTipoUso();

                // ValorTipoUso is evaluated just above, before the element opens, and its result
                // fills LI_CAT. LI_ID repeats the literal written as LI_LI_ID in APPLICATION, and
                // AD_AD_ID repeats the first ADDRESS record's AD_ID.
                xmlOut.WriteStartElement("", "LICENCE", "");

                xmlOut.WriteStartElement("", "LI_ID", "");
                xmlOut.WriteString("21432");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AD_AD_ID", "");
                xmlOut.WriteString(Persistencia.Lista1B[0].IdConsecionario);
                xmlOut.WriteEndElement();

                // LI_REQ_DATE appends a fixed time of day and UTC offset to FechaTramite, so the
                // stored value has to be the date part alone for the result to read as a full
                // date-time. A null or empty value leaves the element out.
                if (Persistencia.Lista1B[0].FechaTramite != null && Persistencia.Lista1B[0].FechaTramite != "")
                {
                    xmlOut.WriteStartElement("", "LI_REQ_DATE", "");
                    xmlOut.WriteString(Persistencia.Lista1B[0].FechaTramite + "T12:00:00-05:00");
                    xmlOut.WriteEndElement();
                }

                xmlOut.WriteStartElement("", "LI_PAY_CATEGORY", "");
                // Payment category and period unit are literals, not values taken from
                // Persistencia.
                xmlOut.WriteString("CO");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "LI_CAT", "");
                xmlOut.WriteString(clase);
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "LI_PERIOD_UNIT", "");
                xmlOut.WriteString("6");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                xmlOut.WriteString("1989");
                xmlOut.WriteEndElement();

                xmlOut.WriteEndElement();


                //FIN LICENSE

                //LINK_EQUIP_PP
                var tipoTxPp = 2;

                // Only associations with a non-empty Leq_num produce a LINK_EQ. For each one the
                // transmitter list is scanned for an equal Etx_id and the receiver list for an
                // equal Erx_id; each match writes one EQ_EQ_ID_TX or EQ_EQ_ID_RX, so no match
                // leaves the element out and several matches repeat it.
                foreach (var asociarids2 in Persistencia.AsociarIds9A)
                {
                    if (asociarids2.Leq_num != string.Empty)
                    {
                        xmlOut.WriteStartElement("", "LINK_EQ", "");

                        xmlOut.WriteStartElement("", "LEQ_NUM", "");
                        xmlOut.WriteString(asociarids2.Leq_num);
                        xmlOut.WriteEndElement();

                        foreach (var transmisor in transmisoresPp)
                        {
                            if (asociarids2.Etx_id == transmisor.Etx_id)
                            {
                                xmlOut.WriteStartElement("", "EQ_EQ_ID_TX", "");
                                xmlOut.WriteString(transmisor.Eq_id);
                                xmlOut.WriteEndElement();
                            }
                        }

                        foreach (var receptor in receptoresPp)
                        {
                            if (asociarids2.Erx_id == receptor.Erx_id)
                            {
                                xmlOut.WriteStartElement("", "EQ_EQ_ID_RX", "");
                                xmlOut.WriteString(receptor.Eq_id);
                                xmlOut.WriteEndElement();
                            }
                        }

                        xmlOut.WriteStartElement("", "LEQ_TX_TYPE", "");
                        xmlOut.WriteString(tipoTxPp.ToString()); //TX Y RX=2  RX Y TX=1
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "LEQ_TRANSFER_RATE_DUNIT", "");
                        xmlOut.WriteString("MBit/s");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();

                        // tipoTxPp moves 2, 1, 2, 1 across the links written: after each record it
                        // becomes 3, which is folded back to 1, or goes from 1 to 2. For example,
                        // three links get 2, 1 and 2. Skipped associations do not advance it.
                        tipoTxPp = tipoTxPp + 1;

                        if (tipoTxPp == 3)
                        {
                            tipoTxPp = 1;
                        }
                    }
                }

                // tipoTx9B is set once, outside the circuit loop, so the alternation carries on
                // across circuits: if circuit 0 writes three links (2, 1, 2), the first link of
                // circuit 1 gets 1.
                var tipoTx9B = 2;

                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // Both lists are refreshed for this circuit before matching, so a link only
                    // finds transmitters and receivers returned for its own circuit index.
                    transmisores9B = funciones.Transmisores(j);
                    receptores9B = funciones.Receptores(j);

                    foreach (var idscircuitos in Persistencia.CircuitosIds9B[j].ListaDatosPor9B)
                    {
                        if (idscircuitos.Leq_num != string.Empty)
                        {
                            xmlOut.WriteStartElement("", "LINK_EQ", "");

                            xmlOut.WriteStartElement("", "LEQ_NUM", "");
                            xmlOut.WriteString(idscircuitos.Leq_num);
                            xmlOut.WriteEndElement();

                            foreach (var transmisor in transmisores9B)
                            {
                                if (idscircuitos.Etx_id == transmisor.Etx_id)
                                {
                                    xmlOut.WriteStartElement("", "EQ_EQ_ID_TX", "");
                                    xmlOut.WriteString(transmisor.Eq_id);
                                    xmlOut.WriteEndElement();
                                }
                            }

                            foreach (var receptor in receptores9B)
                            {
                                if (idscircuitos.Erx_id == receptor.Erx_id)
                                {
                                    xmlOut.WriteStartElement("", "EQ_EQ_ID_RX", "");
                                    xmlOut.WriteString(receptor.Eq_id);
                                    xmlOut.WriteEndElement();
                                }
                            }

                            xmlOut.WriteStartElement("", "LEQ_TX_TYPE", "");
                            xmlOut.WriteString(tipoTx9B.ToString()); //TX Y RX=2  RX Y TX=1
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "LEQ_TRANSFER_RATE_DUNIT", "");
                            xmlOut.WriteString("MBit/s");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();

                            tipoTx9B = tipoTx9B + 1;

                            if (tipoTx9B == 3)
                            {
                                tipoTx9B = 1;
                            }
                        }
                    }
                }


                //FIN LINK_EQUIP

                //LINK_EQ_DATA

                var buff = "";
                // buff holds the last Leq_num written, so only runs of equal consecutive values
                // collapse into one record. For Leq_num values A, A, B, A the section writes A, B,
                // A. Entries with an empty Leq_num are skipped without resetting buff.
                for (var i = 0; i < Persistencia.AsociarIds9A.Count(); i++)
                {
                    if (Persistencia.AsociarIds9A[i].Leq_num != string.Empty && buff != Persistencia.AsociarIds9A[i].Leq_num)
                    {
                        buff = Persistencia.AsociarIds9A[i].Leq_num;

                        xmlOut.WriteStartElement("", "LINK_EQ_DATA", "");

                        xmlOut.WriteStartElement("", "LEQ_NUM", "");
                        xmlOut.WriteString(Persistencia.AsociarIds9A[i].Leq_num);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "LEQD_CIRC_LEN", "");
                        // LEQD_CIRC_LEN takes Distancia from the first record of each run; later
                        // records of the same run contribute nothing.
                        xmlOut.WriteString(funciones.ReemplazarComas(Persistencia.AsociarIds9A[i].Distancia));
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();
                    }
                }

                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // buff2 restarts empty for each circuit, so a circuit whose first Leq_num
                    // equals the last one of the previous circuit still gets its own LINK_EQ_DATA
                    // record.
                    string buff2 = "";

                    for (var i = 0; i < Persistencia.CircuitosIds9B[j].ListaDatosPor9B.Count(); i++)
                    {
                        if (Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num != string.Empty && buff2 != Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num)
                        {
                            buff2 = Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num;

                            xmlOut.WriteStartElement("", "LINK_EQ_DATA", "");

                            xmlOut.WriteStartElement("", "LEQ_NUM", "");
                            xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "LEQD_CIRC_LEN", "");
                            xmlOut.WriteString(funciones.ReemplazarComas(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Distancia));
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();
                        }
                    }
                }

                //FIN LINK_EQ_DATA

                //LINK_EQ_FREQ
                var asocs = 2768861;
                // asocs is the running LEF_NUM and aux counts the records written under its
                // current value. After every second record aux returns to 0 and asocs rises by
                // one, so each pair of records shares a LEF_NUM: four entries with a Leq_num get
                // n, n, n+1, n+1 for a start value n. The aux < 2 test always holds because aux is
                // reset on reaching 2.
                var aux = 0;

                for (var i = 0; i < Persistencia.AsociarIds9A.Count(); i++)
                {
                    if (Persistencia.AsociarIds9A[i].Leq_num != string.Empty && aux < 2)
                    {
                        xmlOut.WriteStartElement("", "LINK_EQ_FREQ", "");

                        xmlOut.WriteStartElement("", "LEF_NUM", "");
                        xmlOut.WriteString(asocs.ToString());
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_EFL_ID", "");
                        // The two frequency-list references come from Efl_efl_id and
                        // Efl_efl_rx_id, and LEQ_LEQ_NUM ties the record back to the LINK_EQ with
                        // the same Leq_num.
                        xmlOut.WriteString(Persistencia.AsociarIds9A[i].Efl_efl_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "EFL_EFL_RX_ID", "");
                        xmlOut.WriteString(Persistencia.AsociarIds9A[i].Efl_efl_rx_id);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "LEQ_LEQ_NUM", "");
                        xmlOut.WriteString(Persistencia.AsociarIds9A[i].Leq_num);
                        xmlOut.WriteEndElement();

                        xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                        xmlOut.WriteString("1989");
                        xmlOut.WriteEndElement();

                        xmlOut.WriteEndElement();

                        aux = aux + 1;

                        if (aux == 2)
                        {
                            asocs = asocs + 1;
                            aux = 0;
                        }
                    }
                }

                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    // aux2 restarts at 0 for each circuit, but asocs carries on from the PP block
                    // and earlier circuits. After an odd count asocs has already moved on while
                    // aux is left at 1: PP records n, n, n+1 followed by a circuit give n+1, n+1,
                    // n+2 to the circuit's first three, so the last PP record shares n+1 with the
                    // first two.
                    int aux2 = 0;
                    for (var i = 0; i < Persistencia.CircuitosIds9B[j].ListaDatosPor9B.Count(); i++)
                    {
                        if (Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num != string.Empty && aux2 < 2)
                        {
                            xmlOut.WriteStartElement("", "LINK_EQ_FREQ", "");

                            xmlOut.WriteStartElement("", "LEF_NUM", "");
                            xmlOut.WriteString(asocs.ToString());
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EFL_EFL_ID", "");
                            xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Efl_efl_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "EFL_EFL_RX_ID", "");
                            xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Efl_efl_rx_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "LEQ_LEQ_NUM", "");
                            xmlOut.WriteString(Persistencia.CircuitosIds9B[j].ListaDatosPor9B[i].Leq_num);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();

                            aux2 = aux2 + 1;

                            if (aux2 == 2)
                            {
                                asocs = asocs + 1;
                                aux2 = 0;
                            }
                        }
                    }
                }

                //FIN LINK_EQ_FREQ

                //SITE_DATA
                for (int i = 0; i < lstRemuveEstructures.Count; i++)
                {
                    // ValorEstructura receives this structure's position in the full Lista2A,
                    // found by IndexOf with the element type's equality. When no entry is equal
                    // IndexOf returns -1, and that value is what gets passed. The result fills
                    // SID_LOC.
                    string tipoEstructura = funciones.ValorEstructura(Persistencia.Lista2A.IndexOf(lstRemuveEstructures[i]));

                    xmlOut.WriteStartElement("", "SITE_DATA", "");

                    xmlOut.WriteStartElement("", "SID_ID", "");
                    // SID_ID is the SidId that ADDRESS and TEC_COMP_SITE records refer to through
                    // SID_SID_ID.
                    xmlOut.WriteString(lstRemuveEstructures[i].SidId);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_CRDATE", "");
                    xmlOut.WriteString("2013-07-12T14:54:02-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LWRDATE", "");
                    xmlOut.WriteString("2013-07-12T14:54:02-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LONG_DEG", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].GradoLongitud));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LONG_E_W", "");
                    // The longitude hemisphere is always written as W, whatever the stored
                    // coordinates; the latitude hemisphere instead comes from UbicacionLatitud.
                    xmlOut.WriteString("W");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LONG_MIN", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].MinutoLongitud));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LONG_SEC", "");
                    // Apostrophes are stripped from the seconds after ReemplazarComas, so a
                    // seconds value stored as 12' is written as 12.
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].SegundoLongitud).Replace("'",""));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LAT_DEG", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].GradoLatitud));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LAT_N_S", "");
                    xmlOut.WriteString(lstRemuveEstructures[i].UbicacionLatitud);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LAT_MIN", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].MinutoLatitud));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LAT_SEC", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].SegundoLatitud).Replace("'", ""));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_H_NN", "");
                    // SID_H_NN carries the structure's AlturaEstructura; the comment, archive,
                    // cost, category and noise elements after SID_LOC are fixed literals.
                    xmlOut.WriteString(funciones.ReemplazarComas(lstRemuveEstructures[i].AlturaEstructura));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LOC", "");
                    xmlOut.WriteString(tipoEstructura);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_COMMENT", "");
                    xmlOut.WriteString("OK");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_IS_ARCHIVE", "");
                    xmlOut.WriteString("N");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_COST_CATEGORY", "");
                    xmlOut.WriteString("1");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_CAT1", "");
                    xmlOut.WriteString("1");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_NOISE_CODE", "");
                    xmlOut.WriteString("3");
                    xmlOut.WriteEndElement();

                    // SID_SITE_IDENT is written only for codes longer than four characters, so a
                    // code of exactly four characters is left out; a null code throws on Length.
                    if (lstRemuveEstructures[i].CodigoEstructura.Length > 4)
                    {
                        xmlOut.WriteStartElement("", "SID_SITE_IDENT", "");
                        xmlOut.WriteString(lstRemuveEstructures[i].CodigoEstructura);
                        xmlOut.WriteEndElement();
                    }

                    xmlOut.WriteStartElement("", "SID_LONG", "");
                    // The longitude and latitude are computed from the whole structure entry by
                    // ConvertirLongitud and ConvertirLatitud, and their ToString output uses the
                    // current culture before ReemplazarComas is applied.
                    xmlOut.WriteString(funciones.ReemplazarComas(funciones.ConvertirLongitud(lstRemuveEstructures[i]).ToString()));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "SID_LAT", "");
                    xmlOut.WriteString(funciones.ReemplazarComas(funciones.ConvertirLatitud(lstRemuveEstructures[i]).ToString().Replace("E-","")));
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();
                }

                //FIN SITE DATA

                //TEC_COMP_COMMON
                xmlOut.WriteStartElement("", "TEC_COMP_COMMON", "");

                // A single fixed record; every value in it is a literal, and its AP_AP_ID repeats
                // the APPLICATION identifier.
                xmlOut.WriteStartElement("", "TCC_ID", "");
                xmlOut.WriteString("17728");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "AP_AP_ID", "");
                xmlOut.WriteString("21433");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "TCC_CRDATE", "");
                xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "TCC_LWRDATE", "");
                xmlOut.WriteString("2013-07-27T11:23:24-05:00");
                xmlOut.WriteEndElement();

                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                xmlOut.WriteString("1989");
                xmlOut.WriteEndElement();

                xmlOut.WriteEndElement();

                //FIN TEC_COMP_COMMON

                //TCS
                var contTCS = 0;

                // contTCS counts circuits and grows once per circuit even when that circuit writes
                // nothing; g counts records written within the current circuit. One record is
                // written per pair of filtered entry and Lista2A entry whose RegistroEstructura
                // equals its Estructura, so two structures with the same register give two
                // records.
                for (var j = 0; j < Persistencia.CircuitosIds9B.Count(); j++)
                {
                    int g = 0;
                    foreach (var idcircuitos in funciones.RemoveEquipos(Persistencia.CircuitosIds9B[j].ListaDatosPor9B))
                    {
                        foreach (var lista2A in Persistencia.Lista2A)
                        {
                            if (idcircuitos.Estructura == lista2A.RegistroEstructura)
                            {
                                xmlOut.WriteStartElement("", "TEC_COMP_SITE", "");

                                xmlOut.WriteStartElement("", "TCS_ID", "");
                                xmlOut.WriteString(idcircuitos.Tcs_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "AP_AP_ID", "");
                                xmlOut.WriteString("21433");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "SID_SID_ID", "");
                                xmlOut.WriteString(idcircuitos.Sid_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "AD_AD_ID_SI", "");
                                xmlOut.WriteString(idcircuitos.Ad_id);
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "TCS_CRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:54-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "TCS_LWRDATE", "");
                                xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteStartElement("", "TCS_NUM", "");
                                xmlOut.WriteString("1");
                                xmlOut.WriteEndElement();

                                // TCS_NAME joins circuit number and position, each one-based and
                                // given a leading 0 below 10: contTCS 0 and g 0 give "01-01",
                                // contTCS 0 and g 11 give "01-12", contTCS 9 and g 2 give "10-03".
                                // The padding test runs on the zero-based counters, so the zero is
                                // dropped exactly when the shown number reaches 10.
                                if (contTCS < 9)
                                {
                                    if (g < 9)
                                    {
                                        xmlOut.WriteStartElement("", "TCS_NAME", "");
                                        xmlOut.WriteString("0" + (contTCS + 1) + "-0" + (g + 1));
                                        xmlOut.WriteEndElement();
                                    }
                                    else
                                    {
                                        xmlOut.WriteStartElement("", "TCS_NAME", "");
                                        xmlOut.WriteString("0" + (contTCS + 1) + "-" + (g + 1));
                                        xmlOut.WriteEndElement();
                                    }
                                }
                                else
                                {
                                    if (g < 9)
                                    {
                                        xmlOut.WriteStartElement("", "TCS_NAME", "");
                                        xmlOut.WriteString((contTCS + 1) + "-0" + (g + 1));
                                        xmlOut.WriteEndElement();
                                    }
                                    else
                                    {
                                        xmlOut.WriteStartElement("", "TCS_NAME", "");
                                        xmlOut.WriteString((contTCS + 1) + "-" + (g + 1));
                                        xmlOut.WriteEndElement();
                                    }
                                }

                                xmlOut.WriteStartElement("", "TCS_SIGNATURE", "");
                                // TCS_SIGNATURE is the matched structure's NombreNodo in upper
                                // case, using the current culture.
                                xmlOut.WriteString(lista2A.NombreNodo.ToUpper());
                                xmlOut.WriteEndElement();

                                // The first record written for each circuit is typed PM and every
                                // later one PP; since g restarts per circuit, every circuit that
                                // writes anything has exactly one PM record.
                                if (g == 0)
                                {
                                    xmlOut.WriteStartElement("", "TCS_FX_SERVICE_TYPE", "");
                                    xmlOut.WriteString("PM");
                                    xmlOut.WriteEndElement();
                                }

                                if (g != 0)
                                {
                                    xmlOut.WriteStartElement("", "TCS_FX_SERVICE_TYPE", "");
                                    xmlOut.WriteString("PP");
                                    xmlOut.WriteEndElement();
                                }

                                xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                                xmlOut.WriteString("1989");
                                xmlOut.WriteEndElement();

                                xmlOut.WriteEndElement();

                                g++;
                            }
                        }
                    }

                    // Advanced after each circuit, so after the loop contTCS equals the number of
                    // circuits, which seeds the PP numbering below.
                    contTCS++;
                }


                // PP site names continue after the circuits: num starts at the circuit count and
                // auxint cycles 1, 2. After a record with auxint 2, auxint drops to 0 and num
                // rises, then the increment at the end brings auxint back to 1. With two circuits
                // the PP records are named 03-01, 03-02, 04-01, 04-02.
                var auxint = 1;
                var num = contTCS;

                foreach (var listar in equiposPpPorSitio)
                {
                    foreach (var lista2A in Persistencia.Lista2A)
                    {
                        // Entries of equiposPpPorSitio are matched to Lista2A by Estructura, and
                        // every match writes one record, so several structures sharing a register
                        // each produce a name.
                        if (listar.Estructura == lista2A.RegistroEstructura)
                        {
                            xmlOut.WriteStartElement("", "TEC_COMP_SITE", "");

                            xmlOut.WriteStartElement("", "TCS_ID", "");
                            xmlOut.WriteString(listar.Tcs_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "AP_AP_ID", "");
                            xmlOut.WriteString("21433");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "SID_SID_ID", "");
                            xmlOut.WriteString(listar.Sid_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "AD_AD_ID_SI", "");
                            xmlOut.WriteString(listar.Ad_id);
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "TCS_CRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:54-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "TCS_LWRDATE", "");
                            xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "TCS_NUM", "");
                            xmlOut.WriteString("1");
                            xmlOut.WriteEndElement();

                            // Once num reaches 9 the leading zero is dropped, so the next pair is
                            // 10-01 and 10-02. auxint is 1 or 2 whenever it is tested here, so
                            // both auxint < 3 tests always pass.
                            if (num < 9)
                            {
                                if (auxint < 3)
                                {
                                    xmlOut.WriteStartElement("", "TCS_NAME", "");
                                    xmlOut.WriteString("0" + (num + 1) + "-0" + auxint);
                                    xmlOut.WriteEndElement();
                                }

                                if (auxint == 2)
                                {
                                    auxint = 0;
                                    num++;
                                }
                            }
                            else
                            {
                                if (auxint < 3)
                                {
                                    xmlOut.WriteStartElement("", "TCS_NAME", "");
                                    xmlOut.WriteString("" + (num + 1) + "-0" + auxint);
                                    xmlOut.WriteEndElement();
                                }

                                if (auxint == 2)
                                {
                                    auxint = 0;
                                    num++;
                                }
                            }

                            xmlOut.WriteStartElement("", "TCS_SIGNATURE", "");
                            xmlOut.WriteString(lista2A.NombreNodo.ToUpper());
                            xmlOut.WriteEndElement();

                            // Every PP site record is typed PP; only the 9B block writes PM.
                            xmlOut.WriteStartElement("", "TCS_FX_SERVICE_TYPE", "");
                            xmlOut.WriteString("PP");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                            xmlOut.WriteString("1989");
                            xmlOut.WriteEndElement();

                            xmlOut.WriteEndElement();

                            // auxint advances only after a record is written, so entries without a
                            // matching structure do not use up a name.
                            auxint++;
                        }
                    }
                }
                //FIN TCS

                //TEC_COMP_SRV_CLS
                var cont = 1;

                // One record per entry of the full Lista2A, numbered by cont from 1 upward in list
                // order; three entries give TCSC_ID 1, 2 and 3. TCS_TCS_ID comes from each entry's
                // TcsId.
                for (var i = 0; i < Persistencia.Lista2A.Count; i++)
                {
                    xmlOut.WriteStartElement("", "TEC_COMP_SRV_CLS", "");

                    xmlOut.WriteStartElement("", "TCSC_ID", "");
                    xmlOut.WriteString(cont.ToString());
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "TCS_TCS_ID", "");
                    xmlOut.WriteString(Persistencia.Lista2A[i].TcsId);
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "TCSC_CRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:54-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "TCSC_LWRDATE", "");
                    xmlOut.WriteString("2013-07-13T14:46:59-05:00");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "TCSC_S_CAT", "");
                    xmlOut.WriteString("FX");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteStartElement("", "ACD_ACD_ID", "");
                    xmlOut.WriteString("1989");
                    xmlOut.WriteEndElement();

                    xmlOut.WriteEndElement();

                    cont++;
                }

                //FIN TEC_COMP_SRV_CLS

                xmlOut.WriteEndElement();

                // Pushes buffered output to the file once the root element has been closed; the
                // finally block still closes the writer and its underlying stream.
                xmlOut.Flush();


            }
            catch (Exception ex)
            {
                // Writes the full exception text to the console, and the bare throw then rethrows
                // with the original stack trace, so the caller still receives the failure.
                Console.WriteLine("Exception: {0}", ex.ToString());
                throw;
            }
            finally
            {
                if (xmlOut != null)
                {
                    // Runs whether the document finished or an exception escaped the try, so the
                    // next run starts without the association IDs held in this one; the clear
                    // happens before the writer is closed.
                    Persistencia.AsociacionIds.Clear();
                    // Closing the writer also closes the file it opened, releasing the path so the
                    // file can be read or written again.
                    xmlOut.Close();

                }
            }
        }
    }
}
