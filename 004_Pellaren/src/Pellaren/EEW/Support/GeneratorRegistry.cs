/*
 * Maps values to output through generators grouped under keys that subclasses define. A value's
 * key comes from ResolveKey. That key's generators are tried in registration order, and the first
 * non-null result wins. If none gives a result, lookup retries with GetParentKey until the key is
 * null. Registration, removal, clearing and lookup all lock the same dictionary.
 */
using Pellaren.Common.Compat;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW.Support
{
    public abstract class GeneratorRegistry<TType, TGenerator, TOut> : IBasicGenerator<TOut>, Pellaren.EEW.IGenerator<TOut> where TGenerator : Pellaren.EEW.IGenerator<TOut>
    {
        /// <summary>
        /// Each list keeps its generators in registration order, and that order decides which one
        /// is tried first. Unregistering can leave an empty list behind, which lookup then passes
        /// over to reach the parent key.
        /// </summary>
        protected Dictionary<TType, List<TGenerator>> Generators { get; private set; } = new();
        protected abstract TType ResolveKey(object value);
        protected abstract TType KeyOf(TGenerator generator);
        protected abstract TType GetParentKey(TType key);
        protected GeneratorRegistry() { }
        protected GeneratorRegistry(IEnumerable<TGenerator> generators)
        {
            Generators = new();
            ThrowHelper.ThrowIfNull(generators, nameof(generators));
            foreach (var generator in generators)
            {
                Register(generator);
            }
        }
        public TOut Generate(object value, ref CultureInfo culture)
        {
            ThrowHelper.ThrowIfNull(value, nameof(value));
            var key = ResolveKey(value);
            // The lock is held for the whole lookup, including every generator call and every
            // parent-key retry.
            lock (Generators) if (TryGenerateByKey(value, key, ref culture, out var result)) return result;
            // Reached when the key chain ends in null without any result; the message includes the
            // key first resolved from the value.
            throw new NotSupportedException(string.Format(Properties.Resources.ExceptionMsg_NotGeneratableType1, key));
        }
        /// <summary>
        /// Returns the default of TOut instead of throwing when no generator gives a result or the
        /// value is null.
        /// </summary>
        public TOut GenerateText(object value, ref CultureInfo culture)
        {
            TryGenerate(value, ref culture, out var result);
            return result;
        }
        public bool TryGenerate(object value, ref System.Globalization.CultureInfo culture, out TOut result)
        {
            if (value == null) { result = default; return false; }
            var key = ResolveKey(value);
            lock (Generators) return TryGenerateByKey(value, key, ref culture, out result);
        }
        /// <summary>
        /// Recursion ends only when GetParentKey eventually yields null, so a subclass whose parent
        /// chain loops or never reaches null would recurse without end.
        /// </summary>
        private bool TryGenerateByKey(object value, TType key, ref CultureInfo culture, [NotNullWhen(true)] out TOut result)
        {
            if (key == null) { result = default; return false; }
            if (Generators.TryGetValue(key, out var list))
                foreach (var generator in list)
                {
                    try
                    {
                        // Culture is passed by reference, so a generator can change it and the
                        // caller sees the culture that was actually used.
                        result = InvokeGenerator(generator, value, ref culture);
                    }
                    catch (Exception ex)
                    {
                        // A failing generator stops the lookup at once instead of moving on to the
                        // next generator or the parent key.
                        throw new GeneratorException(value, generator, typeof(TOut), ex);
                    }
                    // A null result is treated as no result, so the next generator in the list
                    // gets a chance.
                    if (!IsNullResult(result)) return true;
                }
            var parentKey = GetParentKey(key);
            return TryGenerateByKey(value, parentKey, ref culture, out result);
        }
        /// <summary>
        /// Subclasses can override this to count other values as no result as well.
        /// </summary>
        protected virtual bool IsNullResult([NotNullWhen(false)] TOut result) => object.Equals(result, null);
        protected virtual TOut InvokeGenerator(TGenerator generator, object value, ref CultureInfo culture)
        {
            ThrowHelper.ThrowIfNull(generator, nameof(generator));
            return generator.Generate(value, ref culture);
        }
        public void ClearAll() { lock (Generators) Generators.Clear(); }
        public void Register(TGenerator generator) => RegisterWithKey(KeyOf(generator), generator);
        protected void RegisterWithKey(TType key, TGenerator generator)
        {
            ThrowHelper.ThrowIfNull(generator, nameof(generator));
            lock (Generators)
            {
                if (!Generators.TryGetValue(key, out var list))
                    Generators.Add(key, list = new List<TGenerator>());
                // The same generator can be added twice under one key, and it is then tried twice.
                list.Add(generator);
            }
        }
        public bool Unregister(TGenerator generator) => UnregisterWithKey(KeyOf(generator), generator);
        protected bool UnregisterWithKey(TType key, TGenerator generator)
        {
            ThrowHelper.ThrowIfNull(generator, nameof(generator));
            lock (Generators)
            {
                if (!Generators.TryGetValue(key, out var list)) return false;
                // Removes only the first occurrence, so a generator registered twice stays listed
                // once.
                return list.Remove(generator);
            }
        }
    }
}
