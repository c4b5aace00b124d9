/*
 * Looks up province, canton and parish names stored as comma-separated text in private string
 * fields. Cantones turns a province index into that province's canton names. Parroquias turns a
 * province index plus a canton index into that canton's parish names. Position k of the array
 * Cantones(p) returns is the canton that Parroquias(p, k) resolves, because each province string
 * lists its cantons in the same order as the inner case numbers. Every call splits a field anew,
 * so each caller gets a fresh array, and the shown code only reads the fields. Ordenar sorts any
 * string array in place and is independent of the lookups.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Holds no state besides the name strings, so any instance gives the same answers and
    /// instances can be created freely. Index numbering is positional and shared between the two
    /// lookup methods; inserting a name into a province string without renumbering the matching
    /// inner cases would shift every later canton onto the wrong parish list.
    /// </summary>
    public class Locacion
    {


        /// <summary>
        /// Returns the canton names of one province by choosing a field in the switch and splitting
        /// it on commas. Valid province indexes are 0 through 23; each case maps one index to one
        /// province string.
        /// </summary>
        public String[] Cantones(int provincia)
        {
            // Starts as an empty array so that a province index outside 0..23, including a
            // negative one, falls through the switch and returns zero names instead of throwing.
            String[] c = new String[0];
            // The case numbers are the province order the caller must use, for example 9 selects
            // the Guayas list and 18 the Pichincha list. The same numbers are reused as the outer
            // cases in Parroquias.
            switch (provincia)
            {
                // Example: Cantones(0) splits _azuay into 15 entries, and entry 2 is "CUENCA",
                // which Parroquias(0, 2) resolves to _cuenca.
                case 0: c = _azuay.Split(','); break;
                case 1: c = _bolivar.Split(','); break;
                case 2: c = _canar.Split(','); break;
                case 3: c = _carchi.Split(','); break;
                case 4: c = _chimborazo.Split(','); break;
                case 5: c = _cotopaxi.Split(','); break;
                case 6: c = _elOro.Split(','); break;
                case 7: c = _esmeraldas.Split(','); break;
                // Galapagos has three cantons, so Cantones(8) returns an array of length 3 and
                // Parroquias(8, k) only answers for k from 0 to 2.
                case 8: c = _galapagos.Split(','); break;
                case 9: c = _guayas.Split(','); break;
                case 10: c = _imbabura.Split(','); break;
                case 11: c = _loja.Split(','); break;
                case 12: c = _losRios.Split(','); break;
                case 13: c = _manabi.Split(','); break;
                case 14: c = _moronaSantiago.Split(','); break;
                case 15: c = _napo.Split(','); break;
                case 16: c = _orellana.Split(','); break;
                case 17: c = _pastaza.Split(','); break;
                case 18: c = _pichincha.Split(','); break;
                case 19: c = _santaElena.Split(','); break;
                case 20: c = _santoDomingo.Split(','); break;
                case 21: c = _sucumbios.Split(','); break;
                case 22: c = _tungurahua.Split(','); break;
                // Case 23 is the highest province index; 24 and above reach no case and leave c
                // empty.
                case 23: c = _zamora.Split(','); break;
            }

            // The array comes from String.Split on each call, so a caller that changes or sorts it
            // does not affect later calls or the stored string.
            return c;
        }

        /// <summary>
        /// Returns the parish names of one canton, selected by a province index (same numbering as
        /// Cantones) and a canton index within that province. Either index out of range gives an
        /// empty array, because c keeps its initial value when no case matches.
        /// </summary>
        public String[] Parroquias(int provincia, int canton)
        {
            // Empty default covers three failures alike: unknown province, unknown canton within a
            // known province, and negative values for either index.
            String[] c = new String[0];
            // Outer switch picks the province, and the nested switch picks the canton within it.
            // The canton numbers restart at 0 for every province, so the same canton index means a
            // different place under each outer case.
            switch (provincia)
            {
                case 0://Azuay
                    switch (canton)
                    {
                        // Example: Parroquias(0, 0) splits _camiloPonceEnriquez into two entries,
                        // "CAMILO PONCE ENRIQUEZ" and "EL CARMEN DE PIJILI".
                        case 0: c = _camiloPonceEnriquez.Split(','); break;
                        case 1: c = _chordeleg.Split(','); break;
                        // Parroquias(0, 2) yields the 22 entries of _cuenca; entry 3 keeps the
                        // space before the comma, "CHECA (JIDCAY) ", because Split does not trim.
                        case 2: c = _cuenca.Split(','); break;
                        case 3: c = _elPan.Split(','); break;
                        case 4: c = _giron.Split(','); break;
                        case 5: c = _guachapala.Split(','); break;
                        case 6: c = _gualaceo.Split(','); break;
                        case 7: c = _nabon.Split(','); break;
                        case 8: c = _ona.Split(','); break;
                        case 9: c = _paute.Split(','); break;
                        case 10: c = _pucara.Split(','); break;
                        case 11: c = _sanFernando.Split(','); break;
                        case 12: c = _santaIsabel.Split(','); break;
                        case 13: c = _sevillaOro.Split(','); break;
                        case 14: c = _sigsig.Split(','); break;
                    }
                    // C# forbids falling from one case into the next, so each province block ends
                    // with its own break; when the inner switch matches nothing, c stays empty and
                    // this break exits.
                    break;
                case 1://Bolivar
                    switch (canton)
                    {
                        // The Bolivar province block uses _caluma through _sanmiguel; the canton
                        // named Bolivar in Carchi is the separate field _bolivarCarchi.
                        case 0: c = _caluma.Split(','); break;
                        case 1: c = _chillanes.Split(','); break;
                        case 2: c = _chimbo.Split(','); break;
                        case 3: c = _echeandia.Split(','); break;
                        case 4: c = _guaranda.Split(','); break;
                        case 5: c = _lasnaves.Split(','); break;
                        case 6: c = _sanmiguel.Split(','); break;
                    }
                    break;
                case 2://canar
                    switch (canton)
                    {
                        case 0: c = _azoguez.Split(','); break;
                        case 1: c = _biblian.Split(','); break;
                        // _cañar, spelled with Ñ, holds the parishes of the canton of that name,
                        // while _canar without Ñ is the province list that Cantones(2) splits. The
                        // two identifiers are different fields.
                        case 2: c = _cañar.Split(','); break;
                        case 3: c = _deleg.Split(','); break;
                        case 4: c = _eltambo.Split(','); break;
                        case 5: c = _latroncal.Split(','); break;
                        case 6: c = _suscal.Split(','); break;

                    }
                    break;
                case 3://carchi
                    switch (canton)
                    {
                        // _bolivarCarchi is Carchi's canton, not the province list _bolivar used
                        // by Cantones(1).
                        case 0: c = _bolivarCarchi.Split(','); break;
                        case 1: c = _espejo.Split(','); break;
                        case 2: c = _mira.Split(','); break;
                        case 3: c = _montufar.Split(','); break;
                        case 4: c = _sanpedroHuaca.Split(','); break;
                        case 5: c = _tulcan.Split(','); break;
                    }
                    break;
                case 4://chimborazo
                    switch (canton)
                    {
                        // Chimborazo's inner cases 0..9 follow the ten names in _chimborazo, from
                        // ALAUSI to RIOBAMBA.
                        case 0: c = _alausi.Split(','); break;
                        case 1: c = _chambo.Split(','); break;
                        case 2: c = _chunchi.Split(','); break;
                        case 3: c = _colta.Split(','); break;
                        case 4: c = _cumanda.Split(','); break;
                        case 5: c = _guamote.Split(','); break;
                        case 6: c = _guano.Split(','); break;
                        case 7: c = _pallatanga.Split(','); break;
                        case 8: c = _penipe.Split(','); break;
                        case 9: c = _riobamba.Split(','); break;
                    }
                    break;
                case 5://cotopaxi
                    switch (canton)
                    {
                        // Cotopaxi's order is not alphabetical: LATACUNGA comes first in
                        // _cotopaxi, so canton 0 is _latacunga and LA MANA is 1.
                        case 0: c = _latacunga.Split(','); break;
                        case 1: c = _lamana.Split(','); break;
                        case 2: c = _pangua.Split(','); break;
                        case 3: c = _pujili.Split(','); break;
                        case 4: c = _salcedo.Split(','); break;
                        case 5: c = _saquisili.Split(','); break;
                        case 6: c = _sigchos.Split(','); break;
                    }
                    break;
                case 6://el oro
                    switch (canton)
                    {
                        // El Oro uses indexes 0..13, matching the 14 names in _elOro; PIÑAS at
                        // position 10 maps to the field _pinias.
                        case 0: c = _arenilla.Split(','); break;
                        case 1: c = _atahualpa.Split(','); break;
                        case 2: c = _balsas.Split(','); break;
                        case 3: c = _chilla.Split(','); break;
                        case 4: c = _elguabo.Split(','); break;
                        case 5: c = _huaquillas.Split(','); break;
                        case 6: c = _laslajas.Split(','); break;
                        case 7: c = _machala.Split(','); break;
                        case 8: c = _marcabeli.Split(','); break;
                        case 9: c = _pasaje.Split(','); break;
                        case 10: c = _pinias.Split(','); break;
                        case 11: c = _portovelo.Split(','); break;
                        case 12: c = _santarosa.Split(','); break;
                        case 13: c = _zaruma.Split(','); break;
                    }
                    break;
                case 7://esmeraldas
                    switch (canton)
                    {
                        case 0: c = _atacames.Split(','); break;
                        case 1: c = _eloyalfaro.Split(','); break;
                        // _esmeraldasE is the canton list; _esmeraldas is the province list, a
                        // different field.
                        case 2: c = _esmeraldasE.Split(','); break;
                        // Esmeraldas canton 3 is LA CONCORDIA with a single-entry list, while
                        // Santo Domingo canton 1 of the same name resolves to _laConcordiaS with
                        // four entries. The same canton name in two provinces gives different
                        // results.
                        case 3: c = _laConcordia.Split(','); break;
                        case 4: c = _muisne.Split(','); break;
                        case 5: c = _quininde.Split(','); break;
                        case 6: c = _rioVerde.Split(','); break;
                        case 7: c = _sanLorenzo.Split(','); break;
                    }
                    break;
                case 8: //galapagos
                    switch (canton)
                    {
                        // Galapagos cantons 0..2 match the three names in _galapagos; any larger
                        // canton index under province 8 returns an empty array.
                        case 0: c = _isabela.Split(','); break;
                        case 1: c = _sancristobal.Split(','); break;
                        case 2: c = _santaCruz.Split(','); break;
                    }
                    break;
                case 9://guayas
                    switch (canton)
                    {
                        // Guayas has the most cantons, indexes 0..24, in the order of _guayas; for
                        // example 10 is GUAYAQUIL and 24 is SIMON BOLÍVAR.
                        case 0: c = _jujan.Split(','); break;
                        case 1: c = _balao.Split(','); break;
                        case 2: c = _balzar.Split(','); break;
                        case 3: c = _colimes.Split(','); break;
                        case 4: c = _coronel.Split(','); break;
                        case 5: c = _daule.Split(','); break;
                        case 6: c = _duran.Split(','); break;
                        case 7: c = _elEmpalme.Split(','); break;
                        case 8: c = _elTriunfo.Split(','); break;
                        case 9: c = _bucay.Split(','); break;
                        // Parroquias(9, 10) splits _guayaquil into seven entries, the first being
                        // "GUAYAQUIL".
                        case 10: c = _guayaquil.Split(','); break;
                        case 11: c = _isidroAyora.Split(','); break;
                        case 12: c = _lomasSargentillo.Split(','); break;
                        case 13: c = _milagro.Split(','); break;
                        case 14: c = _naranjal.Split(','); break;
                        case 15: c = _naranjito.Split(','); break;
                        case 16: c = _nobol.Split(','); break;
                        case 17: c = _palestina.Split(','); break;
                        case 18: c = _pedroCarbo.Split(','); break;
                        case 19: c = _playas.Split(','); break;
                        case 20: c = _salitre.Split(','); break;
                        case 21: c = _samborondon.Split(','); break;
                        case 22: c = _santaLucia.Split(','); break;
                        case 23: c = _yaguachi.Split(','); break;
                        case 24: c = _simonBolivar.Split(','); break;
                    }
                    break;
                case 10://imbabura
                    switch (canton)
                    {
                        // Imbabura canton 0 is named ANTONIO ANTE in _imbabura and maps to the
                        // field _antonio.
                        case 0: c = _antonio.Split(','); break;
                        case 1: c = _cotacachi.Split(','); break;
                        case 2: c = _ibarra.Split(','); break;
                        case 3: c = _otavalo.Split(','); break;
                        case 4: c = _pimampiro.Split(','); break;
                        case 5: c = _urcuqui.Split(','); break;
                    }
                    break;
                case 11://loja 
                    switch (canton)
                    {
                        case 0: c = _calvas.Split(','); break;
                        case 1: c = _catamayo.Split(','); break;
                        case 2: c = _celica.Split(','); break;
                        case 3: c = _chaguarpanba.Split(','); break;
                        case 4: c = _espindola.Split(','); break;
                        case 5: c = _gonzanama.Split(','); break;
                        // _lojaL is Loja canton 6, while _loja is the province list used by
                        // Cantones(11).
                        case 6: c = _lojaL.Split(','); break;
                        case 7: c = _macara.Split(','); break;
                        case 8: c = _olmedo.Split(','); break;
                        case 9: c = _paltas.Split(','); break;
                        case 10: c = _pindal.Split(','); break;
                        case 11: c = _puyango.Split(','); break;
                        case 12: c = _quilanga.Split(','); break;
                        case 13: c = _saraguro.Split(','); break;
                        case 14: c = _sozoranga.Split(','); break;
                        case 15: c = _zapotillo.Split(','); break;
                    }
                    break;
                case 12: //losrios
                    switch (canton)
                    {
                        case 0: c = _baba.Split(','); break;
                        case 1: c = _babahoyo.Split(','); break;
                        case 2: c = _buenaFe.Split(','); break;
                        case 3: c = _mocache.Split(','); break;
                        case 4: c = _montalvo.Split(','); break;
                        case 5: c = _palenque.Split(','); break;
                        case 6: c = _puebloViejo.Split(','); break;
                        case 7: c = _quevedo.Split(','); break;
                        case 8: c = _quisanloma.Split(','); break;
                        case 9: c = _urdaneta.Split(','); break;
                        case 10: c = _valencia.Split(','); break;
                        case 11: c = _ventanas.Split(','); break;
                        case 12: c = _vinces.Split(','); break;
                    }
                    break;
                case 13://manabi
                    switch (canton)
                    {
                        // Manabi canton 0 is BOLIVAR in _manabi, served by _bolivarManabi so as
                        // not to clash with the Bolivar province and the Carchi canton fields.
                        case 0: c = _bolivarManabi.Split(','); break;
                        case 1: c = _chone.Split(','); break;
                        case 2: c = _elCarmen.Split(','); break;
                        case 3: c = _flavioAlfaro.Split(','); break;
                        // Index 4 in _manabi is "24 DE MAYO", and its parishes live in the field
                        // _mayo.
                        case 4: c = _mayo.Split(','); break;
                        case 5: c = _jama.Split(','); break;
                        case 6: c = _jaramijo.Split(','); break;
                        case 7: c = _jipijapa.Split(','); break;
                        case 8: c = _junin.Split(','); break;
                        case 9: c = _manta.Split(','); break;
                        case 10: c = _montecristi.Split(','); break;
                        // _olmedoManabi is separate from Loja's _olmedo even though both cantons
                        // share the name OLMEDO.
                        case 11: c = _olmedoManabi.Split(','); break;
                        case 12: c = _pajan.Split(','); break;
                        // _pichinchaManabi is Manabi canton 13; the province list for index 18 is
                        // _pichincha.
                        case 13: c = _pichinchaManabi.Split(','); break;
                        case 14: c = _pedernales.Split(','); break;
                        case 15: c = _portoviejo.Split(','); break;
                        case 16: c = _puertoLopez.Split(','); break;
                        case 17: c = _rocafuerte.Split(','); break;
                        case 18: c = _sanVicente.Split(','); break;
                        case 19: c = _santaAna.Split(','); break;
                        case 20: c = _sucre.Split(','); break;
                        case 21: c = _tosagua.Split(','); break;
                    }
                    break;
                case 14://morona
                    switch (canton)
                    {
                        case 0: c = _gualaquiza.Split(','); break;
                        case 1: c = _huamboya.Split(','); break;
                        // Morona Santiago canton 2 (LIMON) and canton 3 (INDANZA) each have their
                        // own field, _limon and _indanza.
                        case 2: c = _limon.Split(','); break;
                        case 3: c = _indanza.Split(','); break;
                        case 4: c = _logroño.Split(','); break;
                        case 5: c = _morona.Split(','); break;
                        case 6: c = _pabloSexto.Split(','); break;
                        case 7: c = _palora.Split(','); break;
                        case 8: c = _sanJuanBosco.Split(','); break;
                        case 9: c = _santiago.Split(','); break;
                        case 10: c = _sucua.Split(','); break;
                        case 11: c = _taisha.Split(','); break;
                        case 12: c = _tiwintza.Split(','); break;
                    }
                    break;
                case 15://napo
                    switch (canton)
                    {
                        case 0: c = _archidona.Split(','); break;
                        case 1: c = _carlosJulioArosemena.Split(','); break;
                        case 2: c = _elChaco.Split(','); break;
                        case 3: c = _quijos.Split(','); break;
                        case 4: c = _tena.Split(','); break;
                    }
                    break;
                case 16://orellana
                    switch (canton)
                    {
                        case 0: c = _aguarico.Split(','); break;
                        // _orellanaO is the canton FRANCISCO DE ORELLANA at position 1 of
                        // _orellana, which is the province list.
                        case 1: c = _orellanaO.Split(','); break;
                        case 2: c = _lajoyadelossachas.Split(','); break;
                        case 3: c = _loreto.Split(','); break;
                    }
                    break;
                case 17://pastaza
                    switch (canton)
                    {
                        case 0: c = _arajuno.Split(','); break;
                        case 1: c = _mera.Split(','); break;
                        // _pastazaP holds the parishes of the Pastaza canton, position 2 of the
                        // province list _pastaza.
                        case 2: c = _pastazaP.Split(','); break;
                        case 3: c = _santaClara.Split(','); break;
                    }
                    break;
                case 18://pichincha
                    switch (canton)
                    {
                        case 0: c = _cayambe.Split(','); break;
                        case 1: c = _mejia.Split(','); break;
                        case 2: c = _pedroMoncayo.Split(','); break;
                        case 3: c = _pedroVicenteMaldonado.Split(','); break;
                        case 4: c = _puertoQuito.Split(','); break;
                        // Parroquias(18, 5) splits _quito, the longest parish list among the
                        // fields.
                        case 5: c = _quito.Split(','); break;
                        case 6: c = _ruminahui.Split(','); break;
                        case 7: c = _sanMiguelBancos.Split(','); break;
                    }
                    break;
                case 19://santaelena
                    switch (canton)
                    {
                        case 0: c = _lalibertad.Split(','); break;
                        case 1: c = _salinas.Split(','); break;
                        // _santaElenaE is the canton; _santaElena is the province list with three
                        // names.
                        case 2: c = _santaElenaE.Split(','); break;
                    }
                    break;
                case 20://santodomingo
                    switch (canton)
                    {
                        // Santo Domingo has only two cantons, so under province 20 any canton
                        // index other than 0 or 1 yields an empty array.
                        case 0: c = _santoDomingoS.Split(','); break;
                        case 1: c = _laConcordiaS.Split(','); break;
                    }
                    break;
                case 21://sucumbios
                    switch (canton)
                    {
                        case 0: c = _cascales.Split(','); break;
                        case 1: c = _cuyabeno.Split(','); break;
                        case 2: c = _gonzalopizarro.Split(','); break;
                        case 3: c = _lagoagrio.Split(','); break;
                        case 4: c = _putumayo.Split(','); break;
                        case 5: c = _shushufindi.Split(','); break;
                        // _sucumbiosS is canton 6 of the province; _sucumbios is the province
                        // list.
                        case 6: c = _sucumbiosS.Split(','); break;
                    }
                    break;
                case 22://tungurahua
                    switch (canton)
                    {
                        case 0: c = _ambato.Split(','); break;
                        case 1: c = _baños.Split(','); break;
                        case 2: c = _cevallos.Split(','); break;
                        case 3: c = _mocha.Split(','); break;
                        case 4: c = _patate.Split(','); break;
                        case 5: c = _quero.Split(','); break;
                        // Tungurahua canton 6 is "SAN PEDRO DE PELILEO" and 7 is "SANTIAGO DE
                        // PILLARO", matching their positions in _tungurahua.
                        case 6: c = _sanpedroPelileo.Split(','); break;
                        case 7: c = _pillaro.Split(','); break;
                        case 8: c = _tisaleo.Split(','); break;
                    }
                    break;
                case 23://zamora
                    switch (canton)
                    {
                        case 0: c = _centinela.Split(','); break;
                        case 1: c = _chinchipe.Split(','); break;
                        case 2: c = _elPangui.Split(','); break;
                        case 3: c = _nanagaritza.Split(','); break;
                        case 4: c = _palanda.Split(','); break;
                        case 5: c = _paquisha.Split(','); break;
                        case 6: c = _yacuambi.Split(','); break;
                        case 7: c = _yantzaza.Split(','); break;
                        // Case 8 is ZAMORA, the last name in _zamora, served by _tzamora; _zamora
                        // itself is the province list.
                        case 8: c = _tzamora.Split(','); break;
                    }
                    break;
            }
            // Returned array is newly split, so each call allocates a new array even for the same
            // indexes.
            return c;

        }

        /// <summary>
        /// Sorts the given array ascending in place and returns the same array reference, so the
        /// caller's array is changed too. An empty or one-element array passes through unchanged; a
        /// null array or a null element throws when it is accessed.
        /// </summary>
        public String[] Ordenar(String[] cadenas)
        {
            // Invariant: before pass i, positions 0..i-1 are already in ascending order; the pass
            // inserts cadenas[i] into that prefix.
            for (int i = 1; i < cadenas.Length; i++)
            {
                // j runs up to and including i; at j == i the element is compared with itself,
                // CompareTo returns 0, and no swap happens.
                for (int j = 0; j <= i; j++)
                {
                    // String.CompareTo uses the current culture's rules, so accented letters such
                    // as Ñ or Á are ordered by culture and not by character code. Equal strings
                    // are never swapped here.
                    if (cadenas[i].CompareTo(cadenas[j]) < 0)
                    {
                        // Swapping parks the larger prefix value at position i, and later j values
                        // keep shifting it right. Trace with {"B","C","A"}: at i=2, j=0 swaps A
                        // and B giving {"A","C","B"}, j=1 swaps B and C giving {"A","B","C"}, and
                        // j=2 does nothing.
                        String temporal = cadenas[i];
                        cadenas[i] = cadenas[j];
                        cadenas[j] = temporal;
                    }
                }
            }
            // Because the sort is in place, sorting an array returned by Cantones breaks the link
            // between positions and the canton indexes that Parroquias expects; keep an unsorted
            // copy if indexes are needed afterward.
            return cadenas;
        }


        /// <summary>
        /// Province 0's canton list; Cantones(0) splits it, and its 15 names must stay in the order
        /// of the inner cases 0..14 in Parroquias.
        /// </summary>
        private String _azuay = "CAMILO PONCE ENRIQUEZ,CHORDELEG,CUENCA,EL PAN,GIRON,GUACHAPALA,GUALACEO,NABON,OÑA,PAUTE,PUCARA,SAN FERNANDO,SANTA ISABEL,SEVILLA DE ORO,SIGSIG";
	    /// <summary>
	    /// Each parish field is one string split on commas, so a parish name must never itself
	    /// contain a comma or it would become two entries.
	    /// </summary>
	    private String _camiloPonceEnriquez = "CAMILO PONCE ENRIQUEZ,EL CARMEN DE PIJILI";
	    private String _chordeleg = "CHORDELEG,LA UNION,LUIS GALARZA ORELLANA (CAB.EN DELEGSOL),PRINCIPAL,SAN MARTIN DE PUZHIO";
	    private String _cuenca = "BAÑOS,CUMBE,CHAUCHA,CHECA (JIDCAY) ,CHIQUINTAD,CUENCA,LLACAO,MOLLETURO,NULTI,OCTAVIO CORDERO PALACIOS (SANTA ROSA),PACCHA,QUINGEO,RICAURTE,SAN JOAQUIN,SANTA ANA,SAYAUSI,SIDCAY,SININCAY,TARQUI,TURI,VALLE,VICTORIA DEL PORTETE (IRQUIS)";
        private String _elPan = "EL PAN,SAN VICENTE";
	    /// <summary>
	    /// A field without a comma splits into a one-element array, so Parroquias(0, 5) returns
	    /// just {"GUACHAPALA"}.
	    /// </summary>
	    private String _guachapala = "GUACHAPALA"; 
	    private String _gualaceo = "GUALACEO,DANIEL CORDOVA TORAL (EL ORIENTE),JADAN,MARIANO MORENO,REMIGIO CRESPO TORAL (GULAG),SAN JUAN,ZHIDMAD,LUIS CORDERO VEGA,SIMON BOLIVAR(CAB. EN GAÑANZOL)";
	    private String _giron = "GIRON,ASUNCION,SAN GERARDO";
	    private String _nabon = "NABON,COCHAPATA,EL PROGRESO (CAB.EN ZHOTA),LAS NIEVES (CHAYA)";
	    private String _ona = "SAN FELIPE DE OÑA,SUSUDEL";
	    private String _paute = "PAUTE,BULAN (JOSE VICTOR IZQUIERDO),CHICAN (GUILLERMO ORTEGA),SAN CRISTOBAL (CARLOS ORDOÑEZ LAZO),TOMEBAMBA,GUARAINAG,DUG DUG";
	    private String _pucara = "PUCARA,SAN RAFAEL DE SHARUG";
	    private String _sanFernando = "SAN FERNANDO,CHUMBLIN";
	    /// <summary>
	    /// Split keeps the space that follows a comma, so the second entry here is " ABDON CALDERON
	    /// (LA UNION)" with a leading space; a string comparison against a trimmed name would not
	    /// match it.
	    /// </summary>
	    private String _santaIsabel = "SANTA ISABEL (CHAGUARURCO), ABDON CALDERON (LA UNION),ZHAGLLI";
	    private String _sevillaOro = "SEVILLA DE ORO, AMALUZA,PALMAS";
	    private String _sigsig = "SIGSIG, CUCHIL (CUTCHIL),LUDO,JIMA (GIMA),SAN BARTOLOME,GUEL,SAN JOSE DE RARANGA";
        /// <summary>
        /// Province 1's list of seven names; positions 0..6 line up with the inner cases of case 1.
        /// </summary>
        private String _bolivar = "CALUMA,CHILLANES,CHIMBO,ECHEANDIA,GUARANDA,LAS NAVES,SAN MIGUEL";
	    private String _caluma = "CALUMA";
	    private String _chillanes = "CHILLANES,SAN JOSE DEL TAMBO (TAMBOPAMBA)";
	    private String _chimbo = "SAN JOSE DE CHIMBO,ASUNCIÓN (ASANCOTO),SAN SEBASTIAN,TELIMBELA,MAGDALENA (CHAPACOTO)";
	    private String _echeandia = "ECHEANDIA"; 
	    private String _guaranda = "GUARANDA,FACUNDO VELA,JULIO MORENO,SALINAS,SAN LORENZO,SANTAFE,SIMIATUG,SAN LUIS DE PAMBIL,CHILLANES,SAN JOSE DEL TAMBO";
	    private String _lasnaves = "LAS NAVES,LAS MERCEDES";
	    private String _sanmiguel = "SAN MIGUEL,BALSAPAMBA,SAN PABLO,BILOVAN,SANTIAGO,REGULO DE MORA,SAN VICENTE";
        /// <summary>
        /// Province 2's canton names, split by Cantones(2).
        /// </summary>
        private String _canar = "AZOGUES,BIBLIAN,CAÑAR,DELEG,EL TAMBO,LA TRONCAL,SUSCAL";
	    private String _azoguez = "AZOGUES,COJITAMBO,PINDILIG,RIVERA,GUAPAN,SAN MIGUEL,JAVIER LOYOLA (CHUQUIPATA),LUIS CORDERO,TADAY";
	    private String _biblian = "BIBLIAN,NAZON,JERUSALEN,SAN FRANCISCO DE SAGEO,TURUPAMBA";
	    private String _cañar = "CAÑAR,CHONTAMARCA,CHOROCOPTE,JUNCAL,SAN ANTONIO,GENERAL MORALES,GUALLETURO,HONORATO VASQUEZ,ZHUD (TAMBO VIEJO),VENTURA,INGAPIRCA,DUCUR";
	    private String _deleg = "DELEG,SOLANO";
	    private String _eltambo = "EL TAMBO";
	    private String _latroncal = "LA TRONCAL,MANUEL J. CALLE,PANCHO NEGRO";
	    private String _suscal = "SUSCAL";
	    /// <summary>
	    /// Carchi's six cantons, with BOLIVAR at position 0 served by _bolivarCarchi.
	    /// </summary>
	    private String _carchi = "BOLIVAR,ESPEJO,MIRA,MONTUFAR,SAN PEDRO DE HUACA,TULCAN";
	    private String _bolivarCarchi = "BOLIVAR,GARCIA MORENO,SAN VICENTE DE PUSIR,LOS ANDES,SAN RAFAEL,MONTE OLIVO";
	    private String _espejo = "EL ANGEL,EL GOALTAL,SAN ISIDRO,LA LIBERTAD (ALIZO)";
	    private String _mira = "MIRA,CONCEPCION,JUAN MONTALVO (SAN IGNACIO DE QUIL),JIJON Y CAAMAÑO (CAB. EN RIO BLANCO)";
	    private String _montufar = "SAN GABRIEL,CRISTOBAL COLON,LA PAZ,CHITAN DE NAVARRETE,PIARTAL,FERNANDEZ SALVADOR";
	    private String _sanpedroHuaca = "HUACA,MARISCAL SUCRE";
	    private String _tulcan = "TULCAN,EL CARMELO (EL PUN),TUFIÑO,URBINA (TAYA),JULIO ANDRADE (OREJUELA),EL CHICAL,MALDONADO,PIOTER,SANTA MARTHA DE CUBA,TOBAR DONOSO (LA BOCANA)";
	    /// <summary>
	    /// Chimborazo's ten cantons in the order of inner cases 0..9.
	    /// </summary>
	    private String _chimborazo = "ALAUSI,CHAMBO,CHUNCHI,COLTA,CUMANDA,GUAMOTE,GUANO,PALLATANGA,PENIPE,RIOBAMBA";
	    private String _alausi="ALAUSI,ACHUPALLAS,PISTISHI (NARIZ DEL DIABLO),PUMALLACTA,GUASUNTOS,SEVILLA,HUIGRA,SIBAMBE,MULTITUD,TIXAN";
        private String _chambo = "CHAMBO";
        private String _chunchi = "CHUNCHI,CAPZOL,GONZOL,COMPUD,LLAGOS";
        private String _colta = "VILLA LA UNION (CAJABAMBA),CAÑI,SANTIAGO DE QUITO (CAB. EN SAN ANTONIO DE QUITO),COLUMBE,JUAN DE VELASCO (PANGOR)";
        private String _cumanda = "CUMANDA";
        private String _guamote = "GUAMOTE,CEBADAS,PALMIRA";
        private String _guano = "GUANO,GUANANDO,SAN ISIDRO DE PATULU,ILAPO,SAN JOSE DEL CHAZO,LA PROVIDENCIA,SANTA FE DE GALAN,SAN ANDRES,VALPARAISO,SAN GERARDO DE PACAICAGUAN";
        private String _pallatanga = "PALLATANGA";
        private String _penipe = "PENIPE,EL ALTAR,SAN ANTONIO DE BAYUSHIG,MATUS,CANDELARIA,PUELA,BILBAO (CAB. EN QUILLUYACU)";
        private String _riobamba = "RIOBAMBA,CACHA,LICTO,PUNGALA,CALPI,PUNIN,CUBIJIES,QUIMIAG,FLORES,SAN JUAN,LICAN,SAN LUIS";
	    /// <summary>
	    /// Cotopaxi's seven cantons; LATACUNGA first, so the order is positional rather than
	    /// alphabetical.
	    /// </summary>
	    private String _cotopaxi = "LATACUNGA,LA MANA,PANGUA,PUJILI,SALCEDO,SAQUISILI,SIGCHOS";
	    private String _latacunga = "LATACUNGA,ALAQUES,11 DE NOVIEMBRE (ILINCHISÍ),BELISARIO QUEVEDO,POALO,SAN JUAN DE PASTOCALLE,GUAITACAMA,JOSEGUANGO BAJO,TANICUCHÍ,TOACASO,MULALO";
	    private String _lamana = "LA MANA,GUASAGANDA,PUCAYACU";
	    private String _pangua = "EL CORAZON,MORASPUNGO,RAMON CAMPAÑA,PINLLOPATA";
	    private String _pujili = "PUJILI,ANGAMARCA,LA VICTORIA,PILALO,GUANGAJE,TINGO,ZUMBAHUA";
	    private String _salcedo = "SAN MIGUEL,ANTONIO JOSE,MULALILLO,HOLGUIN (SANTA LUCIA),MULLIQUINDIL (SANTA ANA),CUSUBAMBA,PANSALEO";
	    private String _saquisili = "SAQUISILI,CANCHAGUA,COCHAPAMBA,CHANTILIN";
	    private String _sigchos = "SIGCHOS,CHUGCHILLAN,LAS PAMPAS,ISINLIVI,PALO QUEMADO";
        /// <summary>
        /// El Oro's 14 cantons, indexes 0..13 in Parroquias.
        /// </summary>
        private String _elOro = "ARENILLAS,ATAHUALPA,BALSAS,CHILLA,EL GUABO,HUAQUILLAS,LAS LAJAS,MACHALA,MARCABELI,PASAJE,PIÑAS,PORTOVELO,SANTA ROSA,ZARUMA";
        private String _arenilla = "ARENILLA,CHACRAS,PALMALES,CARCABON";
        private String _atahualpa = "ATAHUALPA,AYAPAMBA,SAN JOSE,CORDONCILLO,SAN JUAN DE CERRO AZUL,MILAGRO";
        private String _balsas = "BALSAS,BELLAMARIA";
        private String _chilla = "CHILLA";
        private String _elguabo = "EL GUABO,BARBONES (SUCRE),TENDALES (CAB. EN PTO. TENDALES),LA IBERIA,RIO BONITO";
        private String _huaquillas = "HUAQUILLAS,ECUADOR,MILTON REYES,EL PARAISO,UNION LOJANA,HUALTACO";
        private String _laslajas="LAS LAJAS,LA LIBERTAD,SAN ISIDRO,EL PARAÍSO";
        private String _machala = "MACHALA,EL CAMBIO,EL RETIRO";
        private String _marcabeli = "MARCABELI,EL INGENIO";
        private String _pasaje = "PASAJE,BUENAVISTA,PROGRESO,CASACAY,UZHCURRUMI,LA PEAÑA,CAÑAQUEMADA";
        private String _pinias = "PIÑAS,CAPIRO,PIEDRAS,SAN ROQUE (AMBROSIO MALDONADO),LA BOCANA,MOROMORO,SARACAY";
        private String _portovelo = "PORTOVELO,CURTINCAPA,SALATI,MORALES";
        private String _santarosa = "SANTA ROSA,BELLAVISTA,TORATA,JAMBELI,VICTORIA,LA AVANZADA,BELLAMARIA,SAN ANTONIO";
        private String _zaruma = "ZARUMA,ABAÑIN,MALVAS,ARCAPAMBA,MULUNCAY GRANDE,GUANAZAN,SINSAO,GUIZHAGUIÑA,SALVIAS,HUERTAS";
	    /// <summary>
	    /// Esmeraldas' eight cantons, indexes 0..7.
	    /// </summary>
	    private String _esmeraldas = "ATACAMES,ELOY ALFARO,ESMERALDAS,LA CONCORDIA,MUISNE,QUININDE,RIOVERDE,SAN LORENZO";
	    private String _atacames = "ATACAMES,LA UNION,TONCHIGÜE,SUA  (CAB. EN LA BOCANA),TONSUPA";
	    private String _eloyalfaro = "VALDEZ (LIMONES),ANCHAYACU,PAMPANAL DE BOLIVAR,ATAHUALPA,SAN FRANCISCO DE ONZOLE,SANTO DOMINGO DE ONZOLE,BORBON,SELVA ALEGRE,LA TOLA,TELEMBI,LUIS VARGAS TORRES,COLON ELOY DEL MARIA,SAN JOSE DE CAYAPAS,MALDONADO,TIMBIRE";
	    private String _esmeraldasE = "ESMERALDAS,MAJUA,CAMARONES(CAB. EN SAN VICENTE),CRNL. CARLOS CONCHA TORRES (CAB. EN HUELE),SAN MATEO,CHINCA,TABIAZO,TACHINA,VUELTA LARGA";
	    private String _laConcordia = "LA CONCORDIA";
	    private String _muisne = "MUISNE,BOLIVAR,SALIMA,DAULE,SAN FRANCISCO,GALERA,SAN GREGORIO,QUINGUE,SAN JOSE DE CHAMANGA";
	    private String _quininde = "ROSA ZARATE (QUININDE),CUBE,MALIMPIA,CHURA (CHANCAMA),VICHE,LA UNION";
	    private String _rioVerde = "RIOVERDE,CHONTADURO,MONTALVO (CAB. EN HORQUETA),CHUMUNDE,ROCAFUERTE,LAGARTO";
	    private String _sanLorenzo = "SAN LORENZO,ALTO TAMBO,MATAJE(CAB. EN SANTANDER),ANCÓN (PICHANGAL),SAN JAVIER DE CACHAVI,CALDERON,SANTA RITA,CARONDELET,TAMBILLO,5 DE JUNIO (CAB. EN UIMBI),TULULBI (CAB. EN RICAURTE),CONCEPCION,URBINA";
        /// <summary>
        /// Three Galapagos cantons; Cantones(8) has length 3.
        /// </summary>
        private String _galapagos = "ISABELA,SAN CRISTOBAL,SANTA CRUZ";
	    private String _isabela = "PUERTO VILLAMIL,TOMAS DE BERLANGA (SANTO TOMAS),CHARLES DARWIN CULPEPPER,FERNANDINA NARBOROUGH,TEODORO WOLF WENMEN";
	    private String _sancristobal = "PUERTO BAQUERIZO MORENO,EL PROGRESO (FLOREANA) ,ISLA SANTA MARIA (CAB. EN  PTO. VELASCO IBARRA),ESPAÑOLA HOOD,SANTA FE BARRINGTON,GENOVESA TOWER";
	    private String _santaCruz = "PUERTO AYORA,BELLAVISTA,SANTA ROSA (INCLUYE LA ISLA BALTRA),MARCHENA BINDLOE,RABIDA JERVIS,PINTA ABIGDON,SANTIAGO SAN SALVADOR O JAMES,PINZÓN DUNCAN,SEYMOUR";
	    /// <summary>
	    /// Guayas' 25 cantons, the longest province list, indexes 0..24.
	    /// </summary>
	    private String _guayas = "ALFREDO BAQUERIZO MORENO (JUJAN),BALAO,BALZAR,COLIMES,CORONEL MARCELINO MARIDUEÑA,DAULE,DURAN,EL EMPALME,EL TRIUNFO,GENERAL ANTONIO ELIZALDE (BUCAY),GUAYAQUIL,ISIDRO AYORA,LOMAS DE SARGENTILLO,MILAGRO,NARANJAL,NARANJITO,NOBOL,PALESTINA,PEDRO CARBO,PLAYAS,SALITRE,SAMBORONDON,SANTA LUCIA,SAN JACINTO DE YAGUACHI,SIMON BOLÍVAR";
	    private String _jujan = "ALFREDO BAQUERIZO MORENO (JUJAN)";
	    private String _balao = "BALAO";
	    private String _balzar = "BALZAR";
	    private String _colimes = "COLIMES,SAN JACINTO";
	    private String _coronel = "CORONEL MARCELINO MARIDUEÑA";
	    private String _daule = "DAULE,LIMONAL,JUAN BAUTISTA  AGUIRRE (LOS TINTOS),LOS LOJAS (ENRIQUE BAQUERIZO MORENO),LAUREL";
	    private String _duran = "ELOY ALFARO (DURAN),EL RECREO";
	    private String _elEmpalme = "VELASCO IBARRA (EL EMPALME),GUAYAS (PUEBLO NUEVO),EL ROSARIO";
	    private String _elTriunfo = "EL TRIUNFO";
	    private String _bucay = "GENERAL ANTONIO ELIZALDE (BUCAY";
	    private String _guayaquil = "GUAYAQUIL,PASCUALES,JUAN GOMEZ RENDON (PROGRESO),POSORJA,PUNA,MORRO,TENGUEL";
	    private String _isidroAyora = "ISIDRO AYORA";
	    private String _lomasSargentillo = "LOMAS DE SARGENTILLO";
	    private String _milagro = "MILAGRO,CHOBO,MARISCAL SUCRE (HUAQUES),ROBERTO ASTUDILLO (CAB. EN VENECIA)";
	    private String _naranjal = "NARANJAL,JESUS MARIA,SANTA ROSA DE FLANDES,SAN CARLOS,TAURA";
	    private String _naranjito = "NARANJITO";
	    private String _nobol = "NARCISA DE JESUS (NOBOL)";
	    private String _palestina = "PALESTINA";
	    private String _pedroCarbo = "PEDRO CARBO,VALLE DE LA VIRGEN,SABANILLA";
	    private String _playas = "GENERAL VILLAMIL (PLAYAS)";
	    private String _salitre = "EL SALITRE (LAS RAMAS),GRNL. VERNAZA (DOS ESTEROS),LA VICTORIA (ÑAUZA),JUNQUILLAL";
	    private String _samborondon = "SAMBORONDON,TARIFA";
	    private String _santaLucia = "SANTA LUCIA";
	    private String _yaguachi = "SAN JACINTO DE YAGUACHI,YAGUACHI VIEJO (CONE),VIRGEN DE FATIMA,GRAL. PEDRO J.MONTERO (BOLICHE)";
	    private String _simonBolivar = "SIMON BOLIVAR,CRNL. LORENZO DE GARAICOA (PEDREGAL)";
	    /// <summary>
	    /// Imbabura's six cantons; "ANTONIO ANTE" at 0 maps to _antonio.
	    /// </summary>
	    private String _imbabura = "ANTONIO ANTE,COTACACHI,IBARRA,OTAVALO,PIMAMPIRO,SAN MIGUEL DE URCUQUI";
	    private String _antonio = "ATUNTAQUI,IMBAYA (SAN LUIS DE COBUENDO),SAN JOSE DE CHALTURA,SAN ROQUE,SAN FRANCISCO DE NATABUELA";
	    private String _cotacachi = "COTACACHI,APUELA,QUIROGA,GARCIA MORENO (LLURIMAGUA),6 DE JULIO DE CUELLAJE (CAB. EN CUELLAJE),IMANTAG,VACAS GALINDO (EL CHURO),PEÑAHERRERA (CAB. EN SAN MIGUEL ALTO),PLAZA GUTIERREZ (CALVARIO)";
	    private String _ibarra = "SAN MIGUEL DE IBARRA,AMBUQUI,LITA,ANGOCHAGUA,SALINAS,CAROLINA,SAN ANTONIO,LA ESPERANZA";
	    private String _otavalo = "OTAVALO,DR. MIGUEL EGAS CABEZAS (PEGUCHE),SAN JOSE DE QUICHINCHE,SAN JUAN DE ILUMAN,EUGENIO ESPEJO (CALPAQUI),SAN PABLO,SAN RAFAEL,GONZALEZ SUAREZ,SELVA ALEGRE (CAB. EN SAN MIGUEL DE PAMPLONA),PATAQUI";
	    private String _pimampiro = "PIMAMPIRO,CHUGA,SAN FRANCISCO DE SIGSIPAMBA,MARIANO ACOSTA";
	    private String _urcuqui = "URCUQUI,CAHUASQUI,PABLO ARENAS,LA MERCED DE BUENOS AIRES,SAN BLAS,BUENOS AIRES,TUMBABIRO";
	    /// <summary>
	    /// Loja's 16 cantons, indexes 0..15.
	    /// </summary>
	    private String _loja = "CALVAS,CATAMAYO,CELICA,CHAGUARPAMBA,ESPINDOLA,GONZANAMA,LOJA,MACARA,OLMEDO,PALTAS,PINDAL,PUYANGO,QUILANGA,SARAGURO,SOZORANGA,ZAPOTILLO";
	    private String _calvas = "CARIAMANGA,COLAISACA,UTUANA,EL LUCERO,SANGUILLIN";
	    private String _catamayo = "CATAMAYO (LA TOMA),EL TAMBO,SAN PEDRO DE LA BENDITA,GUAYQUICHUMA,ZAMBI";
	    private String _celica = "CELICA,CRUZPAMBA (CAB. EN CARLOS BUSTAMANTE),POZUL (SAN JUAN DE POZUL),SABANILLA,TNTE. MAXIMILIANO RODRIGUEZ LOAIZA";
	    private String _chaguarpanba = "CHAGUARPAMBA,BUENAVISTA,SANTA RUFINA,EL ROSARIO,AMARILLOS";
	    private String _espindola = "AMALUZA,BELLAVISTA,27 DE ABRIL (CAB. EN LA NARANJA),JIMBURA,EL INGENIO,SANTA TERESITA,EL AIRO";
	    private String _gonzanama = "GONZANAMA,CHANGAIMINA,SACAPALCA,NAMBACOLA,PURUNUMA (EGUIGUREN)";
	    private String _lojaL = "LOJA,CHANTACO,SAN PEDRO DE VILCABAMBA,CHUQUIRIBAMBA,SANTIAGO,EL CISNE,TAQUIL (MIGUEL RIOFRIO),GUALEL,VILCABAMBA (VICTORIA),JIMBILLA,YANGANA (ARSENIO CASTILLO),MALACATOS (VALLADOLID),QUINARA,SAN LUCAS";
	    private String _macara = "MACARA,LARAMA,SABIANGO (LA CAPILLA),LA VICTORIA";
	    private String _olmedo = "OLMEDO,LA TINGUE";
	    private String _paltas = "CATACOCHA,CANGONAMA,ORIANGA,GUACHANAMA,SAN ANTONIO,CASANGA,LAURO GUERRERO,YAMANA";
	    private String _pindal = "PINDAL,CHAQUINAL,12 DE DICIEMBRE (CAB. EN ACHIOTES)";
	    private String _puyango = "ALAMOR,CIANO,MERCADILLO,EL ARENAL,VICENTINO,EL LIMO (MARIANA DE JESUS)";
	    private String _quilanga = "QUILANGA,FUNDOCHAMBA,SAN ANTONIO DE LAS ARADAS";
	    private String _saraguro = "SARAGURO,EL PARAISO DE CELEN,SAN PABLO DE TENTA,EL TABLON,SAN SEBASTIAN DE YULUC,LLUZHAPA,SELVA ALEGRE,MANU,URDANETA (PAQUISHAPA)SAN ANTONIO DE QUMBE (CUMBE),SUMAYPAMBA";
	    private String _sozoranga = "SOZORANGA,NUEVA FATIMA,TACAMOROS";
	    private String _zapotillo = "ZAPOTILLO,PALETILLAS,GARZAREAL,BOLASPAMBA,LIMONES";
        /// <summary>
        /// Los Rios' 13 cantons, indexes 0..12.
        /// </summary>
        private String _losRios = "BABA,BABAHOYO,BUENA FE,MOCACHE,MONTALVO,PALENQUE,PUEBLO VIEJO,QUEVEDO,QUINSALOMA,URDANETA,VALENCIA,VENTANAS,VINCES";
	    private String _baba = "BABA,GUARE,ISLA DE BEJUCAL";
	    private String _babahoyo = "BABAHOYO,CARACOL,FEBRES CORDERO (LAS JUNTAS),PIMOCHA,LA UNION";
	    private String _buenaFe = "SAN JACINTO DE BUENA FE,ONCE DE OCTUBRE,7 DE AGOSTO,PATRICIA PILAR";
	    private String _mocache = "MOCACHE";
	    private String _montalvo = "MONTALVO"; 
	    private String _palenque = "PALENQUE";
	    private String _puebloViejo = "PUEBLOVIEJO,PUERTO PECHICHE,SAN JUAN";
	    private String _quevedo = "QUEVEDO,LA ESPERANZA,SAN CARLOS";
	    private String _quisanloma = "QUINSALOMA";
	    private String _urdaneta = "CATARAMA,RICAURTE";
	    private String _valencia = "VALENCIA";
	    private String _ventanas = "VENTANAS,ZAPOTAL";
	    private String _vinces = "VINCES,ANTONIO SOTOMAYOR";
	    /// <summary>
	    /// Manabi's 22 cantons, indexes 0..21.
	    /// </summary>
	    private String _manabi = "BOLIVAR,CHONE,EL CARMEN,FLAVIO ALFARO,24 DE MAYO,JAMA,JARAMIJO,JIPIJAPA,JUNIN,MANTA,MONTECRISTI,OLMEDO,PAJAN,PICHINCHA,PEDERNALES,PORTOVIEJO,PUERTO LOPEZ,ROCAFUERTE,SAN VICENTE,SANTA ANA,SUCRE,TOSAGUA";
	    private String _bolivarManabi = "CALCETA,MEMBRILLO,QUIROGA";
	    private String _chone = "CHONE,SANTA RITA,BOYACA,ELOY ALFARO,CANUTO,RICAURTE,CONVENTO,SAN ANTONIO,CHIBUNGA";
	    private String _elCarmen = "EL CARMEN,4 DE DICIEMBRE,WILFRIDO LOOR MOREIRA,SAN PEDRO DE SUMA";
	    private String _flavioAlfaro = "FLAVIO ALFARO,SAN FRANCISCO DE NOVILLO,ZAPALLO";
	    private String _mayo = "SUCRE,BELLAVISTA,ARQ. SIXTO DURAN BALLEN,NOBOA";
	    private String _jama = "JAMA"; 
	    private String _jaramijo = "JARAMIJO";
	    private String _jipijapa = "JIPIJAPA,MANUEL INOCENCIO PARRALES Y GUALE,AMERICA,EL ANEGADO,MEMBRILLAL,PEDRO PABLO GOMEZ,JULCUY,PUERTO DE CAYO,LA UNION";
	    private String _junin = "JUNIN";
	    private String _manta = "MANTA,SAN LORENZO,SANTA MARIANITA";
	    private String _montecristi = "ANIBAL SAN ANDRES,GENERAL ELOY ALFARO,MONTECRISTI,LEONIDAS PROAÑO,EL COLORADO,LA PILA";
	    private String _olmedoManabi = "OLMEDO";
	    private String _pajan = "PAJAN,CAMPOZANO,GUALE,LASCANO,CASCOL";
	    private String _pichinchaManabi = "PICHINCHA,BARRAGANETE,SAN SEBASTIAN";
	    private String _pedernales = "PEDERNALES,COJIMIES,ATAHUALPA,10 DE AGOSTO";
	    private String _portoviejo = "PORTOVIEJO,ABDON CALDERON,PUEBLO NUEVO,RIOCHICO,ALHAJUELA (BAJO GRANDE),SAN PLACIDO,CRUCITA,CHIRIJOS";
	    private String _puertoLopez = "PUERTO LOPEZ,MACHALILLA,SALANGO";
	    private String _rocafuerte = "ROCAFUERTE";
	    private String _sanVicente = "SAN VICENTE,CANOA";
	    private String _santaAna = "SANTA ANA DE VUELTA LARGA,AYACUCHO,LA UNION,HONORATO VASQUEZ,SAN PABLO (CAB. EN PUEBLO NUEVO)";
	    private String _sucre = "BAHIA DE CARAQUEZ,CHARAPOTO,SAN ISIDRO";
	    private String _tosagua = "TOSAGUA,BACHILLERO,ANGEL PEDRO GILER(LA ESTANCILLA)";
	    /// <summary>
	    /// Morona Santiago's 13 cantons, indexes 0..12.
	    /// </summary>
	    private String _moronaSantiago = "GUALAQUIZA,HUAMBOYA,LIMON,INDANZA,LOGROÑO,MORONA,PABLO SEXTO,PALORA,SAN JUAN BOSCO,SANTIAGO,SUCUA,TAISHA,TIWINTZA";
	    private String _gualaquiza = "GUALAQUIZA,AMAZONAS (ROSARIO DE CUYES),EL ROSARIO,NUEVA TARQUI1,BERMEJOS,SAN MIGUEL DE CUYES,BOMBOIZA,EL IDEAL,CHIGÜINDA";
	    private String _huamboya = "HUAMBOYA,CHIGUAZA"; 
	    private String _limon = "GENERAL LEONIDAS PLAZA GUTIERREZ (LIMON),INDANZA,SAN MIGUEL DE CONCHAY,SAN ANTONIO,SANTA SUSANA DE CHIVIAZA,YUNGANZA";
	    private String _indanza = "GENERAL LEONIDAS PLAZA GUTIERREZ (LIMON),INDANZA,SAN MIGUEL DE CONCHAY,SAN ANTONIO,SANTA SUSANA DE CHIVIAZA,YUNGANZA";
	    private String _logroño = "LOGROÑO,YAUPI,SHIMPIS";
	    private String _morona = "MACAS,ALSHI,SEVILLA DON BOSCO,SINAI,GENERAL PROAÑO,ZUÑA,CUCHAENTZA,SAN ISIDRO,RIO BLANCO";
	    private String _pabloSexto = "PABLO SEXTO";
	    private String _palora = "PALORA (METZERA),ARAPICOS,CUMANDA,SANGAY,COLONIA AGRICOLA,16 DE AGOSTO";
	    private String _sanJuanBosco = "SAN JUAN BOSCO,PAN DE AZUCAR,SAN JACINTO DE WAKAMBEIS,SAN CARLOS DE LIMON,SANTIAGO DE PANANZA";
	    private String _santiago = "SANTIAGO DE MENDEZ,COPAL,CHUPIANZA,PATUCA,SAN LUIS DE EL ACHO (CAB. EN EL ACHO),TAYUZA,SAN FRANCISCO DE CHINIMBIMI";
	    private String _sucua = "SUCUA,ASUNCION,HUAMBI,SANTA MARIANITA DE JESUS";
	    private String _taisha = "TAISHA,HUASAGA (CAB. EN WAMPUIK),TUUTINENTZA,PUMPUENTSA,MACUMA";
	    private String _tiwintza = "SANTIAGO,SAN JOSÉ DE MORONA";
	    /// <summary>
	    /// Napo's five cantons, indexes 0..4.
	    /// </summary>
	    private String _napo = "ARCHIDONA,CARLOS JULIO AROSEMENA TOLA,EL CHACO,QUIJOS,TENA";
	    /// <summary>
	    /// The trailing ", " makes Split return two entries: "ARCHIDONA" and a single space.
	    /// </summary>
	    private String _archidona = "ARCHIDONA, ";
	    private String _carlosJulioArosemena = "CARLOS JULIO AROSEMENA TOLA";
	    /// <summary>
	    /// The string contains a tab escape, so the second entry holds a tab character between "DE"
	    /// and "PINEDA" rather than a space.
	    /// </summary>
	    private String _elChaco = "EL CHACO,GONZALO DIAZ DE\tPINEDA (EL BOMBON),LINARES,OYACACHI,SANTA ROSA,SARDINAS";
	    private String _quijos = "BAEZA,COSANGA,CUYUJA,PAPALLACTA,SAN FRANCISCO DE BORJA,SUMACO";
	    private String _tena = "AHUANO,CHONTAPUNTA,MUYUNA,TALAG,TENA,PANO,PUERTO MISAHUALLI,PUERTO NAPO";
        /// <summary>
        /// Orellana's four cantons, indexes 0..3.
        /// </summary>
        private String _orellana = "AGUARICO,FRANCISCO DE ORELLANA,LA JOYA DE LOS SACHAS,LORETO";
	    private String _aguarico = "CAPITAN AUGUSTO RIVADENEIRA,CONONACO,HUIRIRIMA,NUEVO ROCAFUERTE,SANTA MARIA,TIPUITI,YASUNI";
	    private String _orellanaO = "ALEJANDRO LABAKA,ARMENIA,DAYUMA,EL DORADO,EL EDEN,GARCIA MORENO,GUAYUSA,INES ARANGO,LA BELLEZA,NUEVO PARAISO,TARACOA";
        private String _lajoyadelossachas = "ENOKANQUI,LAGO SAN PEDRO,POMPEYA,RUMIPAMBA,SAN SEBASTIAN DEL COCA,SAN CARLOS,TRES DE NOVIEMBRE,UNION MILAGREÑA";
	    private String _loreto = "AVILA,PUERTO MURIALDO,SAN JOSE DE PAYAMINO,SAN JOSE DE DAHUANO,SAN VICENTE DE HUATICOCHA";
	    /// <summary>
	    /// Pastaza's four cantons, indexes 0..3.
	    /// </summary>
	    private String _pastaza = "ARAJUNO,MERA,PASTAZA,SANTA CLARA";
	    private String _arajuno = "ARAJUNO,CURARAY";
	    private String _mera = "MERA,MADRE TIERRA,SHELL";
	    /// <summary>
	    /// Double spaces inside names such as "DIEZ  DE AGOSTO" are kept as-is by Split.
	    /// </summary>
	    private String _pastazaP = "PUYO,RIO TIGRE,CANELOS,SARAYACU,DIEZ  DE AGOSTO,SIMON BOLIVAR  (CAB. EN MUSHULLACTA),FATIMA,TARQUI,MONTALVO (ANDOAS),TENIENTE HUGO ORTIZ,POMONA,VERACRUZ (CAB. EN INDILLAMA),RIO CORRIENTES,EL TRIUNFO";
	    private String _santaClara = "SANTA CLARA,SAN JOSE";
	    /// <summary>
	    /// Pichincha's eight cantons, with QUITO at index 5.
	    /// </summary>
	    private String _pichincha = "CAYAMBE,MEJIA,PEDRO MONCAYO,PEDRO VICENTE MALDONADO,PUERTO QUITO,QUITO,RUMIÑAHUI,SAN MIGUEL DE LOS BANCOS";
	    private String _cayambe = "CAYAMBE,ASCAZUBI,CANGAHUA,OLMEDO (PESILLO),OTON,SANTA ROSA DE CUZUBAMBA";
	    private String _mejia = "MACHACHI,ALOAG,MANUEL CORNEJO ASTORGA (TANDAPI),ALOASI,TAMBILLO,CUTUGLAHUA,UYUMBICHO,EL CHAUPI";
	    private String _pedroMoncayo = "TABACUNDO,LA ESPERANZA,TOCACHI,MALCHINGUI,TUPIGACHI";
	    private String _pedroVicenteMaldonado = "PEDRO VICENTE MALDONADO";
	    private String _puertoQuito = "PUERTO QUITO";
	    private String _quito = "QUITO,ALANGASI,AMAGUAÑA,ATAHUALPA,CALACALI,CALDERON,CHAVEZPAMBA,CHECA,CONOCOTO,CUMBAYA,EL QUINCHE,GUALEA,GUANGOPOLO,GUAYLLABAMBA,LA MERCED,LLANO CHICO,LLOA,NANEGAL,NANEGALITO,NAYON,NONO,PACTO,PERUCHO,PIFO,PINTAG,POMASQUI,PUELLARO,PUEMBO,SAN ANTONIO,SAN JOSE DE MINAS,TABABELA,TUMBACO,YARUQUI,ZAMBIZA";
	    private String _ruminahui = "SANGOLQUI,COTOGCHOA,RUMIPAMBA";
	    private String _sanMiguelBancos = "SAN MIGUEL DE LOS BANCOS,MINDO";
	    /// <summary>
	    /// Santa Elena's three cantons, indexes 0..2.
	    /// </summary>
	    private String _santaElena = "LA LIBERTAD,SALINAS,SANTA ELENA";
	    private String _lalibertad = "LA LIBERTAD";
	    private String _salinas = "SALINAS,ANCONCITO,JOSE LUIS TAMAYO";
        private String _santaElenaE = "ANCON,ATAHUALPA,BALLENITA,CHANDUY,COLONCHE,MANGLARALTO,SANTA ELENA,SIMON BOLIVAR";
	    /// <summary>
	    /// Santo Domingo's two cantons, indexes 0 and 1.
	    /// </summary>
	    private String _santoDomingo = "SANTO DOMINGO,LA CONCORDIA";
	    private String _santoDomingoS = "ABRAHAM CALAZACON,ALLURIQUIN,BOMBOLI,CHIGUILPE,EL ESFUERZO,LUZ DE AMERICA,PUERTO LIMON,RIO TOACHI,RIO VERDE,SAN JACINTO DEL BUA,SANTA MARIA DE TOACHI,SANTO DOMINGO,VALLE HERMOSO,ZARACAY";
	    private String _laConcordiaS = "LA CONCORDIA,MONTERREY,PLAN PILOTO,VILLEGAS";
	    /// <summary>
	    /// Sucumbios' seven cantons, indexes 0..6.
	    /// </summary>
	    private String _sucumbios = "CASCALES,CUYABENO,GONZALO PIZARRO,LAGO AGRIO,PUTUMAYO,SHUSHUFINDI,SUCUMBIOS";
	    private String _cascales = "EL DORADO DE CASCALES,LA TRONCAL,SANTA ROSA DE SUCUMBIOS,SEVILLA";
	    private String _cuyabeno = "AGUAS NEGRAS,CUYABENO,TARAPOA";
	    private String _gonzalopizarro = "EL REVENTADOR,GONZALO PIZARRO,LUMBAQUI,PUERTO LIBRE";
        private String _lagoagrio = "10 DE AGOSTO,DURENO,EL ENO,GENERAL FARFAN,JAMBELI,NUEVA LOJA,PACAYACU,SANTA CECILIA";
	    private String _putumayo = "PALMA ROJA,PUERTO BOLIVAR,PUERTO EL CARMEN DE PUTUMYO,PUERTO RODRIGUEZ,SANTA ELENA";
	    private String _shushufindi = "LIMONCOCHA,PAÑACOCHA,SAN ROQUE,SAN PEDRO DE LOS COFANES,SHUSHUFINDI,SIETE DE JULIO";
	    private String _sucumbiosS = "EL PLAYON DE SAN FRANCISCO,LA BONITA,LA SOFIA,ROSA FLORIDA,SANTA BARBARA";
	    /// <summary>
	    /// Tungurahua's nine cantons, indexes 0..8.
	    /// </summary>
	    private String _tungurahua = "AMBATO,BAÑOS DE AGUA SANTA,CEVALLOS,MOCHA,PATATE,QUERO,SAN PEDRO DE PELILEO,SANTIAGO DE PILLARO,TISALEO";
	    /// <summary>
	    /// The dash in "ATOCHA – FICOA" is not a comma, so that name stays one entry.
	    /// </summary>
	    private String _ambato = "AMBATO,ATOCHA – FICOA,PENINSULA,CELIANO MONGE,MATRIZ,HUACHI CHICO,PISHILATA,HUACHI LORETO,SAN FRANCISCO,LA MERCED,AMBATILLO,PASA,ATAHUALPA (CHISALATA),PICAIGUA,AUGUSTO N. MARTINEZ,PILAGUIN,QUISAPINCHA,CONSTANTINO FERNANDEZ,SAN BARTOLOME DE PINLLOG,SAN FERNANDO,HUACHI GRANDE,SANTA ROSA,IZAMBA,TOTORAS,JUAN BENIGNO VELA,CUNCHIBAMBA,MONTALVO,UNAMUNCHO";
	    private String _baños = "BAÑOS DE AGUA SANTA,LLIGUA,RIO VERDE,RIO NEGRO,ULBA";
	    private String _cevallos = "CEVALLOS";
	    private String _mocha = "MOCHA,PINGUILI";
	    private String _patate = "PATATE,EL TRIUNFO,SUCRE,SUCRE-PATATE";
	    private String _quero = "QUERO,RUMIPAMBA,YANAYACU-MOCHAPATA";
	    private String _sanpedroPelileo = "PELILEO,PELILEO GRANDE,BENITEZ (PACHANLICA),EL ROSARIO (RUMICHACA),BOLIVAR,GARCIA MORENO (CHUMAQUI),COTALO,GUAMBALO(HUAMBALO),CHIQUICHA,SALASACA,CHIQUICHA";
	    private String _pillaro = "PILLARO,BAQUERIZO MORENO,PRESIDENTE URBINA,EMILIO MARÍA TERÁN,SAN ANDRES,MARCOS ESPINEL,SAN JOSE DE POALO,SAN MIGUELITO";
	    private String _tisaleo = "TISALEO,QUINCHICOTO";
	    /// <summary>
	    /// Zamora Chinchipe's nine cantons, indexes 0..8, with ZAMORA last at 8.
	    /// </summary>
	    private String _zamora =  "CENTINELA DEL CONDOR,CHINCHIPE,EL PANGUI,NANGARITZA,PALANDA,PAQUISHA,YACUAMBI,YANTZAZA,ZAMORA";
	    /// <summary>
	    /// Single name, so Parroquias(23, 0) returns a one-element array.
	    /// </summary>
	    private String _centinela = "ZUMBI";
	    private String _chinchipe = "ZUMBA,CHITO,PUCAPAMBA,EL CHORRO,LA CHONTA,SAN ANDRES";
	    private String _elPangui = "EL PANGUI,EL GUISME,TUNDAYME,PACHICUTZA";
	    private String _nanagaritza = "GUAYZIMI,ZURMI,NUEVO PARAISO";
	    private String _palanda = "PALANDA,EL PORVENIR DEL CARMEN,VALLADOLID,SAN FRANCISCO DEL VERGEL,LA CANELA";
	    private String _paquisha = "PAQUISHA,BELLAVISTA,NUEVO QUITO";
	    private String _yacuambi = "28 DE MAYO (SAN JOSE DE YACUAMBI),LA PAZ,TUTUPALI";
	    private String _yantzaza = "YANTZAZA,CHICAÑA,LOS ENCUENTROS";
	    private String _tzamora = "ZAMORA,CUMBARATZA,SABANILLA,GUADALUPE,TIMBARA,IMBANA,SAN CARLOS DE LAS MINAS";
    }
}
