/*
 * Fixes the generator manager base to generators that produce TOut values.
 */
namespace Pellaren.EEW.Core;

public class GeneratorManager<TOut> : GeneratorManagerBase<IGenerator<TOut>, TOut>;
