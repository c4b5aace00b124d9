using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Highest transmitter power that the broadband digital-modulation rules allow for a band and
    /// an antenna gain. Above 6 dBi of gain the limit drops 1 dB per dB; on a point-to-point link
    /// (Persistencia.pp) 2400-2483.5 drops 1 dB per 3 dB and 5725-5850 does not drop.
    /// </summary>
    public class ValidarPotencia
    {
        private const decimal GananciaSinReduccion = 6;

        /// <returns>The limit in mW; a band it does not know sets no limit (PositiveInfinity).</returns>
        public double Calcular(string banda, decimal gananciaDbi)
        {
            double limiteMw;
            switch (banda)
            {
                case "2400-2483.5": limiteMw = 1000; break;
                case "5150-5250": limiteMw = 50; break;
                case "5250-5350": limiteMw = 250; break;
                case "5470-5725": limiteMw = 250; break;
                case "5725-5850": limiteMw = 1000; break;
                default: return double.PositiveInfinity;
            }
            if (gananciaDbi <= GananciaSinReduccion)
            {
                return limiteMw;
            }
            var exceso = (double)(gananciaDbi - GananciaSinReduccion);
            var reduccionDb = exceso;
            if (Persistencia.pp && banda == "2400-2483.5")
            {
                reduccionDb = exceso / 3;
            }
            else if (Persistencia.pp && banda == "5725-5850")
            {
                reduccionDb = 0;
            }
            return limiteMw * Math.Pow(10, -reduccionDb / 10);
        }
    }
}
