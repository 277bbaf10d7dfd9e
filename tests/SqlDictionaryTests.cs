/*
 * Exercises the generic store, its multi-type wrapper and the persisted enum variable, giving each
 * test a fresh database file so no test sees another's data. Several tests open a second instance
 * on the same path to check that values reach the file rather than living in one object. The
 * assertions fix behaviour a change must keep: Create does not overwrite, lookups are
 * case-sensitive, a missing key throws a plain Exception with a fixed message, and the same key
 * under different value types keeps separate values.
 */
using System;
using System.IO;
using SqlDictionary;
using Xunit;

namespace SqlDictionary.Tests
{
    /// <summary>
    /// Used only to give SqlEnumVar a non-integer enum to store.
    /// </summary>
    public enum Color
    {
        Red,
        Green,
        Blue
    }

    public class SqlDictionaryTests
    {
        /// <summary>
        /// A new database file in a folder of its own under the temp folder.
        /// </summary>
        static String NewDataBasePath()
        {
            // A random folder name keeps repeated or parallel runs from sharing a file; only the
            // folder is created here, and the file path is returned without creating the file.
            var Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            return Path.Combine(Folder.FullName, "store.db");
        }

        [Fact]
        public void SetThenGetReturnsTheValueAndSetOrTheIndexerReplacesIt()
        {
            var DataBasePath = NewDataBasePath();
            var Store = new SqlDictionary<String>(DataBasePath);
            Store.Set("k", "one");
            // Reading through a second instance on the same path shows that Set wrote to the
            // database.
            Assert.Equal("one", new SqlDictionary<String>(DataBasePath).Get("k"));
            Store.Set("k", "two");
            Assert.Equal("two", Store["k"]);
            Store["k"] = "three";
            Assert.Equal("three", new SqlDictionary<String>(DataBasePath)["k"]);
        }

        [Fact]
        public void CreateStoresANewKeyAndLeavesAnExistingOne()
        {
            var Store = new SqlDictionary<int>(NewDataBasePath());
            Assert.True(Store.Create("k", 1));
            Assert.False(Store.Create("k", 2));
            Assert.Equal(1, Store.Get("k"));
        }

        [Fact]
        public void ContainKeyIsFalseBeforeTheKeyIsStoredAndTrueAfter()
        {
            var Store = new SqlDictionary<int>(NewDataBasePath());
            Assert.False(Store.ContainKey("k"));
            Store.Set("k", 1);
            Assert.True(Store.ContainKey("k"));
            // Lookup is case-sensitive: "K" does not match the stored "k".
            Assert.False(Store.ContainKey("K"));
        }

        [Fact]
        public void GetOnAMissingKeyThrows()
        {
            var Store = new SqlDictionary<int>(NewDataBasePath());
            // The exact message, spelling included, is asserted, so changing it in the store
            // breaks this test.
            Assert.Equal("Key not avaible", Assert.Throws<Exception>(() => Store.Get("missing")).Message);
            Assert.Equal("Key not avaible", Assert.Throws<Exception>(() => Store["missing"]).Message);
        }

        [Fact]
        public void GetKeysAndGetValuesListWhatIsStored()
        {
            var Store = new SqlDictionary<int>(NewDataBasePath());
            Assert.Empty(Store.GetKeys());
            Assert.Empty(Store.GetValues());
            Store.Set("a", 1);
            Store.Set("b", 2);
            // The expected order is a then b, so listings are assumed to follow the order the keys
            // were stored in.
            Assert.Equal(new[] { "a", "b" }, Store.GetKeys());
            Assert.Equal(new[] { 1, 2 }, Store.GetValues());
        }

        [Fact]
        public void InteropStoresSeveralTypesOnOnePath()
        {
            var Interop = new SqlDictionaryInterop(NewDataBasePath());
            Interop.Set("n", 5);
            Assert.True(Interop.Create("s", "text"));
            Assert.False(Interop.Create("s", "other"));
            Assert.True(Interop.ContainKey<int>("n"));
            Assert.Equal(5, Interop.Get<int>("n"));
            Assert.Equal("text", Interop.Get<String>("s"));
            Assert.Equal("text", Interop.GetDictionary<String>()["s"]);
        }

        [Fact]
        public void SameKeyUnderTwoTypesKeepsBothValues()
        {
            var Interop = new SqlDictionaryInterop(NewDataBasePath());
            Interop.Set("k", 1);
            Interop.Set("k", "hello");
            Interop.Set("only", 2.5);
            Assert.Equal(1, Interop.Get<int>("k"));
            Assert.Equal("hello", Interop.Get<String>("k"));
            // Only "k" is listed for int: "k" as a string and "only" as a double sit in the stores
            // for those types.
            Assert.Equal(new[] { "k" }, Interop.GetDictionary<int>().GetKeys());
        }

        [Fact]
        public void EnumVarGetsItsDefaultOnceAndKeepsWhatIsSet()
        {
            var DataBasePath = NewDataBasePath();
            var Var = new SqlEnumVar<Color>("c", Color.Blue, DataBasePath);
            Assert.Equal(Color.Blue, Var.Value);
            Var.Set(Color.Green);
            // The Red default is ignored because "c" already holds Green, set through the first
            // instance.
            var Again = new SqlEnumVar<Color>("c", Color.Red, DataBasePath);
            Assert.Equal(Color.Green, Again.Value);
            // The implicit conversion from the variable to its enum yields the stored value.
            Color Read = Again;
            Assert.Equal(Color.Green, Read);
        }
    }
}
