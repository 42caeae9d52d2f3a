using System.Linq;

namespace Infra.TypeExtension
{
    public static class TypeExtension
    {
        /// <summary>
        /// Reads the last four bytes of a row version big-endian, so a later version gives a larger
        /// number.
        /// </summary>
        public static int ConvertToInt(this byte[] timeStamp)
        {
            int valor = 0;
            for (int i = System.Math.Max(0, timeStamp.Length - 4); i < timeStamp.Length; i++)
                valor = (valor << 8) | timeStamp[i];
            return valor;
        }

        /// <summary>
        /// Keeps only the digits of a formatted CNPJ/CPF.
        /// </summary>
        public static string DesformataCnpjCpf(this string cnpjCpf)
        {
            return new string(cnpjCpf.Where(char.IsDigit).ToArray());
        }
    }
}
