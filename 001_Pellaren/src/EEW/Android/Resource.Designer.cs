namespace Pellaren.EEW.Android {
    
    
    /// <summary>
    ///   Fornece acesso a todos os recursos neste aplicativo.
    /// </summary>
    public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
        
        public Resource() : 
                base() {
        }
    }
}
namespace Pellaren.EEW.Android.ResourcesEncrypted {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ESR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ESR() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache utilizada por esta classe.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pellaren.EEW.Android.ResourcesEncrypted.ESR", typeof(ESR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos executadas através dessa classe de recurso fortemente tipado.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string A {
            get {
                return ResourceManager.GetString("A", resourceCulture);
            }
        }
        
        internal static string B {
            get {
                return ResourceManager.GetString("B", resourceCulture);
            }
        }
    }
    internal static class ESRA {
        /// <summary>
        /// Decrypts an encrypted string constant
        /// </summary>
        /// <param name="I">The resource key of the encrypted string</param>
        /// <returns>The unencrypted string</returns>
        public static string G(string I) {
            var text = ESR.ResourceManager.GetString(I, SharedCultures.CurrentUICulture).ReplaceLineEndings("");
            var key = new byte[32];
            DecodeHex(text, key);
            var iv = new byte[16];
            DecodeHex(text[64..96], iv);
            var cipher = new byte[text.Length / 2 - 48];
            DecodeHex(text[96..], cipher);
            using var aes = global::System.Security.Cryptography.Aes.Create();
            using var decryptor = aes.CreateDecryptor(key, iv);
            using var memoryStream = new global::System.IO.MemoryStream(cipher);
            using var cryptoStream = new global::System.Security.Cryptography.CryptoStream(memoryStream, decryptor, global::System.Security.Cryptography.CryptoStreamMode.Read);
            using var reader = new global::System.IO.StreamReader(cryptoStream, global::Pellaren.EEW.SharedSettings.Encoding);
            return reader.ReadToEnd();
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveOptimization)]
        private static void DecodeHex(scoped global::System.ReadOnlySpan<char> hex, scoped global::System.Span<byte> bytes) {
            for (var i = 0; i < bytes.Length; ++i) {
                var j = i * 2;
                bytes[i] = (byte)((HexValue(hex[j]) << 4) | HexValue(hex[j + 1]));
            }
        }
        private static byte HexValue(char c) {
            return c switch {
                >= 'A' and <= 'F' => (byte)(c - 'A' + 10),
                >= 'a' and <= 'f' => (byte)(c - 'a' + 10),
                >= '0' and <= '9' => (byte)(c - '0'),
                _ => throw new global::System.ArgumentException("Invalid cipher character"),
            };
        }
    }
}
