using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace SqlDictionary
{
    /// <summary>
    /// Each T is stored in its own table of SystemVar&lt;T&gt;, so the same key can hold different
    /// values under different types.
    /// </summary>
    public class SqlDictionary<T> 
    {
        /// <summary>
        /// DataBase Connection
        /// </summary>
        SQLiteAsyncConnection _connection;
        public SqlDictionary(String DataBasePath)
        {
            _connection = new SQLiteAsyncConnection(DataBasePath);
            // SQLite-net names the table SystemVar`1 for every T and gives TableName no public
            // setter, so the mapping it keeps for SystemVar<T> is renamed before any query runs.
            var Mapping = _connection.GetMappingAsync<SystemVar<T>>().Result;
            typeof(TableMapping).GetProperty("TableName").SetValue(Mapping, "SystemVar<" + typeof(T).FullName + ">");
            _connection.CreateTableAsync<SystemVar<T>>().Wait();
        }


        #region Inheritable Config
        public Boolean ContainKey(String Key)
        {
            // Blocks on the count query's Result; true only when a row with exactly this key
            // exists in the table for T.
            return _connection.Table<SystemVar<T>>().Where(z => z.Key == Key).CountAsync().Result>0;
        }
        public Boolean Create(String Key, T Value)
        {
            // Returns false and leaves the stored value untouched when the key already exists.
            if (ContainKey(Key))
                return false;
            Set(Key,Value);
            return true;
        }
        public void Set(String Key, T Value)
        {
            var item = new SystemVar<T> { Key = Key, Value = Value };
            // Calls ContainKey again, so the row exists and is replaced in place by its Key
            // primary key, or is inserted new.
            if (ContainKey(Key))
                _connection.UpdateAsync(item).Wait();
            else
                _connection.InsertAsync(item).Wait();
        }
        public T Get(String Key)
        {
            if (ContainKey(Key))
            {
                // Runs a second query after ContainKey; if the row is removed in between,
                // FirstAsync fails instead of the exception below.
                var result = _connection.Table<SystemVar<T>>().Where(z => z.Key == Key).FirstAsync().Result;
                return result.Value;
            }
            // Thrown for a missing key, also through the indexer and the implicit conversion.
            throw new Exception("Key not avaible");
        }

        public IEnumerable<T> GetValues()
        {
            var result = _connection.Table<SystemVar<T>>().ToListAsync().Result;
            return new List<T>(result.Select(z => z.Value));
        }
        public IEnumerable<String> GetKeys()
        {
            var result = _connection.Table<SystemVar<T>>().ToListAsync().Result;
            return new List<String>(result.Select(z => z.Key));
        }
        #endregion

        #region Override Operators
        public T this[string Key]
        {
            get
            {
                return Get(Key);
            }
            set
            {
                Set(Key,value);
            }
        }
        #endregion
    }



    public class SystemVar<T> : IEquatable<SystemVar<T>>
    {
        [MaxLength(3000), PrimaryKey]
        public String Key { get; set; }
        [MaxLength(Int32.MaxValue)]
        public T Value { get; set; }

        /// <summary>
        /// Compares only Key, so two items with different values count as equal.
        /// </summary>
        public bool Equals(SystemVar<T> obj)
        {
            return Key == obj.Key;
        }
    }

    public class SqlDictionaryInterop
    {
        /// <summary>
        /// Local Of DataBase
        /// </summary>
        public String DBLocal { get; set; }
        public SqlDictionaryInterop(String DataBaseLocal)
        {
            DBLocal = DataBaseLocal;
        }

        public Boolean ContainKey<T>(String Key)
        {
            var DB = new SqlDictionary<T>(DBLocal);
            return DB.ContainKey(Key);
        }
        public void Set<T>(String Key,T value)
        {
            var DB = new SqlDictionary<T>(DBLocal);
            DB.Set(Key, value);
        }

        public bool Create<T>(string key, T value)
        {
            var DB = new SqlDictionary<T>(DBLocal);
            return DB.Create(key, value);
        }

        public T Get<T>(string key)
        {
            var DB = new SqlDictionary<T>(DBLocal);
            return DB.Get(key);
        }
        public SqlDictionary<T> GetDictionary<T>()
        {
            return new SqlDictionary<T>(DBLocal);
        }
    }

    public class SqlEnumVar<T>
    {
        private String dbLocal;
        private String myKey;
        /// <summary>
        /// Haciendo uso de este objeto se declarara y creara automaticamente la variable si no existe
        /// </summary>
        /// <param name="Key">La Llave de la variable</param>
        /// <param name="DefaultValue">El valor por defecto de la variable</param>
        /// <param name="DataBaseLocal">La direccion de la base de datos a utilizar</param>
        public SqlEnumVar(String Key,T DefaultValue, String DataBaseLocal)
        {
            dbLocal = DataBaseLocal;
            myKey = Key;
            var DB = new SqlDictionary<T>(DataBaseLocal);

            // Create never overwrites, so an existing value survives and the default is used only
            // when the key is new.
            DB.Create(Key, DefaultValue);
        }
        /// <summary>
        /// Permite el uso de esta clase como si estuviera usando una variable del tipo del identificador
        /// </summary>
        /// <param name="var">El objeto a retornar</param>
        public static implicit operator T(SqlEnumVar<T> var)
        {
            var DB = new SqlDictionary<T>(var.dbLocal);
            return DB[var.myKey];
        }

        /// <summary>
        /// Get the actual Key of the variable
        /// </summary>
        public String Key
        {
            get
            {
                return myKey;
            }
        }
        /// <summary>
        /// Obtiene el valor actual de la varible
        /// </summary>
        public T Value
        {
            get
            {
                var DB = new SqlDictionary<T>(dbLocal);
                return DB[myKey];
            }
        }

        public void Set(T Value)
        {
            var DB = new SqlDictionary<T>(dbLocal);
            DB[myKey] = Value;
        }
    }
}
