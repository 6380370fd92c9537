/*
 * Wraps storage keys in mutable atoms. Each atom reads through a getter and writes through a
 * setter built on IStorage. Bools are stored as ints and dates as invariant round-trip strings.
 * The array helpers join and split dates with ';'.
 */
using System;
using System.Globalization;
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Storage
{
    /// <summary>
    /// Atoms read from a storage key; setting the value writes it back to the key.
    /// </summary>
    public static class AtomStorage
    {
        private const char SEPARATOR = ';';

        public static IMutableAtom<int> IntValue(IStorage storage, string key, int defaultValue)
        {
            return Persisted(() => storage.GetInt(key, defaultValue), v => storage.SetInt(key, v));
        }

        public static IMutableAtom<bool> BoolValue(IStorage storage, string key, bool defaultValue)
        {
            // Stored as 1 or 0; on read, any nonzero int counts as true.
            return Persisted(() => storage.GetInt(key, defaultValue ? 1 : 0) != 0, v => storage.SetInt(key, v ? 1 : 0));
        }

        public static IMutableAtom<DateTime> DateTimeValue(IStorage storage, string key, DateTime defaultValue)
        {
            // A missing key gives the default without parsing, so an absent key never reaches
            // ParseDateTime with an empty string.
            return Persisted(() => storage.HasKey(key) ? ParseDateTime(storage.GetString(key, string.Empty)) : defaultValue,
                v => storage.SetString(key, Stringify(v)));
        }

        public static DateTime[] ParseDateTimeArray(string value)
        {
            // RemoveEmptyEntries drops empty pieces, so "" gives an empty array and a doubled
            // separator is skipped.
            return value.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(ParseDateTime).ToArray();
        }

        public static string Stringify(DateTime[] values)
        {
            return string.Join(SEPARATOR.ToString(), values.Select(Stringify));
        }

        private static string Stringify(DateTime value)
        {
            // The "o" pattern keeps full tick precision and the Kind, and its output contains no
            // ';', so the separator cannot clash.
            return value.ToString("o", CultureInfo.InvariantCulture);
        }

        private static DateTime ParseDateTime(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// When the request carries no value, the stored value is read. When it carries one, that
        /// value is written to storage first and then returned.
        /// </summary>
        private static IMutableAtom<T> Persisted<T>(Func<T> read, Action<T> write)
        {
            return Atom.New<T>(request =>
            {
                if (!request.hasValue)
                {
                    return read();
                }
                write(request.value);
                return request.value;
            });
        }
    }
}
