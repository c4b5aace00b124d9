using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace App_Escritorio.Clases
{
    class Hash
    {
        public enum EnumAlgoritmoHashs:int
        {
            MD5 = 0,
            SHA1 = 1,
            SHA256 = 2,
            SHA384 = 3,
            SHA512 = 4
        };

        public Hash()
        {
        }

        public class CalcularHash
        {
            public FileStream fs;

            public string CalcularCadenaHash(string Cadena, Hash.EnumAlgoritmoHashs Alg)
            {
                HashAlgorithm provHash = GetHashProvider(Alg);
                //Aquí utilizo el UTF8Encoding de la librería System.Text para crear un array de bytes de la cadena
                byte[] Buffer = System.Text.Encoding.UTF8.GetBytes(Cadena);
                //Calcula el hash del array de bytes y lo convierte en una cadena hexadecimal
                return ByteArrayToString(provHash.ComputeHash(Buffer));
            }

            //Este método calcula un hash a partir de un fichero físico
            public string CalcularArchivoHash(string NombreArchivo, Hash.EnumAlgoritmoHashs Alg)
            {
                HashAlgorithm provHash = GetHashProvider(Alg);
                using (fs = new FileStream(NombreArchivo, FileMode.Open, FileAccess.Read))
                {
                    string Res = ByteArrayToString(provHash.ComputeHash(fs));
                    fs.Close();
                    return Res;
                }
            }

            //Este método calcula el hash para un stream de datos
            public string CalcularStreamHash(Stream Archivo, Hash.EnumAlgoritmoHashs Alg)
            {
                HashAlgorithm provHash = GetHashProvider(Alg);
                return ByteArrayToString(provHash.ComputeHash(Archivo));
            }

            //Método privado que convierte un array de bytes en una cadena hexadecimal
            private string ByteArrayToString(byte[] ByteArray)
            {
                StringBuilder sb = new StringBuilder(ByteArray.Length);
                for (int i = 0; i < ByteArray.Length; i++)
                {
                    sb.Append(ByteArray[i].ToString("X2"));
                }
                return sb.ToString();
            }

            //Se crea un objeto de la clase comensurada al algoritmo seleccionado, factoría de objetos
            private HashAlgorithm GetHashProvider(Hash.EnumAlgoritmoHashs Alg)
            {
                switch (Alg)
                {
                    case Hash.EnumAlgoritmoHashs.MD5:
                        return new MD5CryptoServiceProvider();
                    case Hash.EnumAlgoritmoHashs.SHA1:
                        return new SHA1Managed();
                    case Hash.EnumAlgoritmoHashs.SHA256:
                        return new SHA256Managed();
                    case Hash.EnumAlgoritmoHashs.SHA384:
                        return new SHA384Managed();
                    case Hash.EnumAlgoritmoHashs.SHA512:
                        return new SHA512Managed();
                    default:
                        throw (new Exception("Invalid Provider."));
                }
            }
        }
    }
}
