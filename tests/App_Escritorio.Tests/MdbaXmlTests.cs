/*
 * Runs the steps VentanaMdba uses to print an MDBA trámite as XML against samples from Muestras.
 * It reads the file back with LINQ to XML and checks each SPECTRAPLUS table: row counts, ids, Hz
 * frequencies, link directions, powers, site codes and coordinates. ImprimirComoXmlClick fills ids
 * and associations through one Funciones before XML_MDBA writes to a temp path, so each test loads
 * its sample into Persistencia first. A missing antenna polarization must abort the print with an
 * ArgumentException, and band strings map to MDBA codes through Funciones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using App_Escritorio.Clases;
using Xunit;

namespace App_Escritorio.Tests
{
    public class MdbaXmlTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs under es-EC with a comma
        /// decimal separator. The coordinate and frequency checks depend on that culture.
        /// </summary>
        public MdbaXmlTests()
        {
            Muestras.Cultura();
        }

        /// <summary>The steps of VentanaMdba.XmlClick: the empty ids, their association, then the print.</summary>
        private static string ImprimirComoXmlClick()
        {
            var ayuda = new Funciones();
            // Empty MDBA structures are created only when there are 9A links, sized by their
            // count. The 9B systems go through CrearCircuitos9B either way.
            if (Persistencia.Lista9A.Count != 0)
            {
                ayuda.CrearEstructuraVaciaMdba(Persistencia.Lista9A.Count);
            }
            ayuda.CrearCircuitos9B();
            ayuda.AsociarEstructurasPrincipales();
            ayuda.AsociarEstructurasFijas();
            ayuda.EnlazarEstructuras();
            ayuda.AsociarPuntoPunto();
            ayuda.EnlazarEstructurasPuntoPunto();
            // The file is left for the caller, which loads it and deletes it.
            var ruta = Path.GetTempFileName();
            new XML_MDBA().ImprimirMdbaEnlaces(ruta);
            return ruta;
        }

        /// <summary>
        /// Returns null when the element is absent, so a missing field shows as an empty part in
        /// the joined strings.
        /// </summary>
        private static string V(XElement e, string nombre) => (string)e.Element(nombre);

        [Fact]
        public void TramiteMdbaDaElXmlDeSusEnlacesYSistemas()
        {
            Muestras.MdbaConSistema9B();
            var ruta = ImprimirComoXmlClick();
            var raiz = XDocument.Load(ruta).Root;

            var tablas = new[] { "ADDRESS", "APPLICATION", "EQUIP_ANTENNA", "EQUIP_ANTENNA_CONFIG", "EQUIP_FREQ_LIST", "EQUIPMENT",
                "EQUIP_PHYSICAL", "EQUIP_RECEIVER", "EQUIP_TRANSMITTER", "LICENCE", "LINK_EQ", "LINK_EQ_DATA", "LINK_EQ_FREQ",
                "SITE_DATA", "TEC_COMP_COMMON", "TEC_COMP_SITE", "TEC_COMP_SRV_CLS" };
            Assert.Equal("SPECTRAPLUS", raiz.Name.LocalName);
            // The counts follow the sample. For example, the 6 ADDRESS rows are concessionaire
            // 1001 plus the five structures 4000 to 4004. The 6 LINK_EQ rows are three links, each
            // written once per direction.
            Assert.Equal(new[] { 6, 1, 2, 12, 12, 12, 5, 6, 6, 1, 6, 3, 6, 5, 1, 5, 5 }, tablas.Select(t => raiz.Elements(t).Count()));

            Assert.Equal(new[] { "1001", "4000", "4001", "4002", "4003", "4004" }, raiz.Elements("ADDRESS").Select(a => V(a, "AD_ID")));
            var solicitud = raiz.Element("APPLICATION");
            // The category is 4, and the reference is the one given in Lista1B.
            Assert.Equal("4 TR-2019-000123", V(solicitud, "AP_CATEGORY") + " " + V(solicitud, "AP_REF_NUMBER"));
            var licencia = raiz.Element("LICENCE");
            // The request date 2019-05-15 from Lista1B is written as noon at UTC-05:00.
            Assert.Equal("1001 2019-05-15T12:00:00-05:00 1", string.Join(" ", V(licencia, "AD_AD_ID"), V(licencia, "LI_REQ_DATE"), V(licencia, "LI_CAT")));

            // Bands in MHz become Hz, 2483.5 included; the band gives its code and the system its multiplex.
            Assert.Equal(new[] { "7003 5470000000 5725000000", "7201 2400000000 2483500000" }, raiz.Elements("EQUIP_ANTENNA").Select(a =>
                string.Join(" ", V(a, "EAN_ID"), V(a, "EAN_FREQ_GAIN"), V(a, "EAN_FREQ_GAIN_RX"))));
            // Every sample antenna is Vertical, which is written as the single letter V.
            Assert.Equal(new[] { "V" }, raiz.Elements("EQUIP_ANTENNA_CONFIG").Select(c => V(c, "EAC_AN_POL")).Distinct());
            var equipos = raiz.Elements("EQUIPMENT").ToList();
            // Multiplex follows the link or system, not the equipment. Equipo() sets OFDM for all,
            // yet the 9B equipment shows TDMA from its system. The band codes 5 and 2 match
            // BandasMdbaSegunSuCodigo.
            Assert.Equal(new[] { "5 OFDM 5470000000 5725000000", "2 TDMA 2400000000 2483500000" }, equipos.Select(e =>
                string.Join(" ", V(e, "EQ_FREQ_BAND"), V(e, "EQ_MULTIPLEX"), V(e, "EQ_FREQ_LO"), V(e, "EQ_FREQ_UP"))).Distinct());
            Assert.Equal(new[] { "5470000000", "2400000000" }, raiz.Elements("EQUIP_FREQ_LIST").Select(f => V(f, "EFL_FREQ")).Distinct());

            // Every link goes from a transmitter to a receiver on the other end's site (TCS of the structure).
            var fisicos = raiz.Elements("EQUIP_PHYSICAL").ToDictionary(p => V(p, "EQP_ID"), p => V(p, "TCS_TCS_ID"));
            // Maps each equipment id to its type letter plus the TCS id of its physical equipment.
            // For example, T6001 is a transmitter on the structure with TcsId 6001.
            var extremo = equipos.ToDictionary(e => V(e, "EQ_ID"), e => V(e, "EQ_EQUIP_TYPE") + fisicos[V(e, "EQP_EQP_ID")]);
            // The 9A link uses its own LEQ_NUM 150000, and each 9B fixed station uses its own id.
            // Every link appears in both directions, with central 6002 as one end of the 9B links.
            Assert.Equal(new[] { "150000 T6001>R6000", "150000 T6000>R6001", "2768860 T6003>R6002", "2768860 T6002>R6003",
                "2768861 T6004>R6002", "2768861 T6002>R6004" }, raiz.Elements("LINK_EQ").Select(l =>
                V(l, "LEQ_NUM") + " " + extremo[V(l, "EQ_EQ_ID_TX")] + ">" + extremo[V(l, "EQ_EQ_ID_RX")]));
            // Resolves each frequency entry to its equipment's end, so LINK_EQ_FREQ can be checked
            // against the same directions as LINK_EQ.
            var frecuencias = raiz.Elements("EQUIP_FREQ_LIST").ToDictionary(f => V(f, "EFL_ID"), f => extremo[V(f, "EQ_EQ_ID")]);
            Assert.Equal(new[] { "2768861 150000 T6001>R6000", "2768861 150000 T6000>R6001", "2768862 2768860 T6003>R6002",
                "2768862 2768860 T6002>R6003", "2768863 2768861 T6004>R6002", "2768863 2768861 T6002>R6004" }, raiz.Elements("LINK_EQ_FREQ").Select(l =>
                V(l, "LEF_NUM") + " " + V(l, "LEQ_LEQ_NUM") + " " + frecuencias[V(l, "EFL_EFL_ID")] + ">" + frecuencias[V(l, "EFL_EFL_RX_ID")]));
            // The circuit lengths are the 9A distance and each fixed station's distance, written
            // with a point.
            Assert.Equal(new[] { "150000 111.218", "2768860 111.2", "2768861 222.4" }, raiz.Elements("LINK_EQ_DATA").Select(d => V(d, "LEQ_NUM") + " " + V(d, "LEQD_CIRC_LEN")));

            // Each transmitter carries the power of its own station.
            Assert.Equal(new[] { "T6000 0.5", "T6001 0.4", "T6002 0.3", "T6002 0.3", "T6003 0.2", "T6004 0.1" },
                raiz.Elements("EQUIP_TRANSMITTER").Select(t => extremo[V(t, "EQ_EQ_ID")] + " " + V(t, "ETX_EQ_OUTPUT")));
            // The 9B central's site 5002 is the only PM, and every other site is PP. The rows come
            // in TCS_NAME order.
            Assert.Equal(new[] { "01-01 PM 5002", "01-02 PP 5003", "01-03 PP 5004", "02-01 PP 5000", "02-02 PP 5001" }, raiz.Elements("TEC_COMP_SITE").Select(s =>
                string.Join(" ", V(s, "TCS_NAME"), V(s, "TCS_FX_SERVICE_TYPE"), V(s, "SID_SID_ID"))));
            // Each service class belongs to a site of the file.
            Assert.Equal(raiz.Elements("TEC_COMP_SITE").Select(s => V(s, "TCS_ID")).OrderBy(t => t),
                raiz.Elements("TEC_COMP_SRV_CLS").Select(c => V(c, "TCS_TCS_ID")).OrderBy(t => t));

            // Sites: the structure kinds as their letters, coordinates with a point although the culture uses a comma.
            var sitios = raiz.Elements("SITE_DATA").ToList();
            // The letters follow the tipos array in MdbaConSistema9B: Torre Autosoportada gives A,
            // Torre no Autosoportada N, Mástil M and Empotramiento E.
            Assert.Equal(new[] { "5000 A", "5001 N", "5002 M", "5003 E", "5004 A" }, sitios.Select(s => V(s, "SID_ID") + " " + V(s, "SID_LOC")));
            // Structure 30003 is at 2° 13' 12.5" S, and 2 + 13/60 + 12.5/3600 = 2.22014, negative
            // for south. Its longitude of 78° 30' 35.2" gives 78.50978, also negative.
            Assert.Equal(-2.22014, double.Parse(V(sitios[2], "SID_LAT"), CultureInfo.InvariantCulture), 5);
            Assert.Equal(-78.50978, double.Parse(V(sitios[2], "SID_LONG"), CultureInfo.InvariantCulture), 5);

            // The code the window shows is the file's MD5.
            Assert.Equal(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(ruta))),
                new Hash.CalcularHash().CalcularArchivoHash(ruta, Hash.EnumAlgoritmoHashs.MD5));
            File.Delete(ruta);

            // An antenna kept without its polarization stops the file with that error, for the window to show.
            Muestras.MdbaConSistema9B();
            // On a fresh sample this is the only change, so the exception comes from that field.
            Persistencia.Lista3A[0].Polarizacion = "";
            Assert.ThrowsAny<ArgumentException>(() => File.Delete(ImprimirComoXmlClick()));
        }

        [Fact]
        public void CadaEquipoLlevaLaOperacionDeSuEnlaceOSistema()
        {
            Muestras.MdbaConSistema9B();
            // A second link in TDMA (central to east node) and a second system in OFDM (west node to east node).
            Persistencia.Lista9A.Add(new Clase_9A("2", "111.2", "2400-2483.5", "TDMA", "150001", "ENL-C", "A", "30003", "4002", "5002", "6002",
                "A3", "7201", "0.3", "E3", "250002", "ENL-D", "A", "30004", "4003", "5003", "6003", "A4", "7201", "0.2", "E4", "250003") { Validar = true });
            // A second 9B system: its central sits on 30005, and its fixed station reuses
            // structure 30004, antenna A4 and equipment E4 under the new eqp id 1022633.
            Persistencia.Circuito9B.Add(new Circuito9B
            {
                Lista9B = new List<Clase_9B> { new Clase_9B("2", "1", "2400-2483.5", "OFDM", "FC", "A", "30005", "4004", "5004", "6004",
                    "A5", "7201", "0.1", "E5", "1022432") { Validar = true } },
                ListaEstacionesFijas9B = new List<ClaseEstacionesFijas_9B>
                {
                    new ClaseEstacionesFijas_9B("2768862", "FIJ-3", "A", "30004", "4003", "5003", "6003", "A4", "7201", "0.2", "E4", "1022633", "111.2", "30005", "A5"),
                },
            });
            var ruta = ImprimirComoXmlClick();

            // Distinct collapses the several EQUIPMENT rows of each physical equipment into one
            // pair of id and multiplex.
            var multiplex = XDocument.Load(ruta).Root.Elements("EQUIPMENT").Select(e => V(e, "EQP_EQP_ID") + " " + V(e, "EQ_MULTIPLEX")).Distinct();
            // Sorting by length and then by text gives a fixed order across the six- and
            // seven-digit ids. Each equipment carries its own link's or system's multiplex.
            Assert.Equal(new[] { "250000 OFDM", "250001 OFDM", "250002 TDMA", "250003 TDMA", "1022431 TDMA", "1022432 OFDM", "1022631 TDMA",
                "1022632 TDMA", "1022633 OFDM" }, multiplex.OrderBy(m => m.Length).ThenBy(m => m));
            File.Delete(ruta);
        }

        [Fact]
        public void BandasMdbaSegunSuCodigo()
        {
            var funciones = new Funciones();
            // The five bands map to codes 2 to 6 in ascending frequency order.
            Assert.Equal(new[] { "2", "3", "4", "5", "6" },
                new[] { "2400-2483.5", "5150-5250", "5250-5350", "5470-5725", "5725-5850" }.Select(funciones.ValorBandaFrecuenciasMdba));
        }
    }
}
