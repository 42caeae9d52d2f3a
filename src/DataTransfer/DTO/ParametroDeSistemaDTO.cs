/*
 * Holds a named parameter as text plus its row version; each typed property parses Valor again on
 * every read, so nothing parsed is stored and a change to Valor shows at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A system parameter; Valor is kept as text and read through the ValorAs... properties in the
    /// invariant culture, a missing or unreadable value giving the type's default.
    /// </summary>
    public class ParametroDeSistemaDTO
    {
        public string Nome { get; set; }
        public string Valor { get; set; }
        public byte[] TimeStamp { get; set; }

        public int ValorAsInt
        {
            get
            {
                int valor;
                // NumberStyles.Integer allows surrounding spaces and a sign but no decimal point,
                // so " 42 " gives 42 while "4.2" or an out-of-range number gives 0.
                return int.TryParse(Valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out valor) ? valor : 0;
            }
        }

        public List<int> ValorAsIntList
        {
            get
            {
                List<int> valores = new List<int>();
                // A null Valor becomes one empty part that fails to parse, giving an empty list;
                // "1, 2,x" yields 1 and 2 and skips x.
                foreach (string parte in (Valor ?? string.Empty).Split(','))
                {
                    int valor;
                    if (int.TryParse(parte, NumberStyles.Integer, CultureInfo.InvariantCulture, out valor))
                        valores.Add(valor);
                }
                return valores;
            }
        }

        public decimal ValorAsDecimal
        {
            get
            {
                decimal valor;
                // NumberStyles.Number takes '.' as decimal point and ',' as thousands separator
                // here, so "1,234.5" gives 1234.5.
                return decimal.TryParse(Valor, NumberStyles.Number, CultureInfo.InvariantCulture, out valor) ? valor : 0;
            }
        }

        public DateTime ValorAsDateTime
        {
            get
            {
                DateTime valor;
                // The invariant culture reads an ambiguous slash form month first.
                return DateTime.TryParse(Valor, CultureInfo.InvariantCulture, DateTimeStyles.None, out valor) ? valor : default(DateTime);
            }
        }

        public bool ValorAsBool
        {
            get
            {
                bool valor;
                // bool.TryParse ignores case and surrounding spaces; any other text, null
                // included, gives false.
                return bool.TryParse(Valor, out valor) && valor;
            }
        }

        public static void Copia(ParametroDeSistemaDTO origem, ParametroDeSistemaDTO destino)
        {
            destino.Nome = origem.Nome;
            destino.Valor = origem.Valor;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
