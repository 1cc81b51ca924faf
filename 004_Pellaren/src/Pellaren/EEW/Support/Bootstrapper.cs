/*
 * Registers a substitution cipher built from static wave bytes with the default-scope message
 * registry.
 */
using Ciphers;

#nullable enable

namespace Pellaren.EEW.Support;

public static class Bootstrapper
{
    public static void Initialize()
    {
        ArithmeticHelpers.MessageRegistry<ArithmeticHelpers.DefaultScope>.Register(new SubstitutionCipher(WaveResources.StaticBytes));
    }
}
