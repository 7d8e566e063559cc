using System;
using System.Collections.Generic;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Named values kept together in one image record: the image of a source type, owner key
    /// (EMPLOYEEID) and name (FILENAME) holds the values serialized. D is the concrete dictionary
    /// type (it needs a public parameterless constructor).
    /// </summary>
    [Serializable]
    public class BinaryImageDictionary<T, D>
        where T : BinaryImage
        where D : BinaryImageDictionary<T, D>, new()
    {
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        [NonSerialized]
        private T _image;

        /// <summary>The image the values were read from or last saved to (null when none).</summary>
        public T Image
        {
            get { return _image; }
        }

        /// <summary>The value under the key; null when there is none. Setting adds or replaces it.</summary>
        public object this[string key]
        {
            get
            {
                object v;
                return _values.TryGetValue(key, out v) ? v : null;
            }
            set { _values[key] = value; }
        }

        public bool Contains(string key)
        {
            return _values.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _values.Remove(key);
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public ICollection<string> Keys
        {
            get { return _values.Keys; }
        }

        /// <summary>Drops all values (the image keeps them until saved).</summary>
        public void Clear()
        {
            _values.Clear();
        }

        /// <summary>The values the image holds (an empty dictionary when it holds none).</summary>
        public static D Get(T image)
        {
            D d = new D();
            d._image = image;
            if (image != null)
            {
                Dictionary<string, object> values = null;
                BinaryImageHelper<T>.DeserializeBinary(image, ref values);
                if (values != null)
                {
                    d._values = values;
                }
            }
            return d;
        }

        /// <summary>
        /// The values of the image of that source type, owner key and name (empty when there is
        /// no such image yet; Save then creates it).
        /// </summary>
        public static D Get(BinaryImage.ImageSourceTypes type, string key, string name)
        {
            return Get(FindImage(type, key, name));
        }

        private static T FindImage(BinaryImage.ImageSourceTypes type, string key, string name)
        {
            return WORMapperBusinessBase<BinaryImage>.GetFirst(
                "IMAGESOURCETYPE={0} AND EMPLOYEEID={1} AND FILENAME={2}", "BINARYIMAGENO",
                (int)type, key, name) as T;
        }

        public void Save(BinaryImage.ImageSourceTypes type, string key, string name)
        {
            Save(type, key, name, null, null);
        }

        /// <summary>
        /// Writes the values into the image of that source type, owner key and name (the one
        /// they were read from, else the stored one, else a new one), lets beforeSave change the
        /// image, and saves it: in the transaction in progress when there is one. fileName, when
        /// given, is the FILENAME of a new image in place of the name.
        /// </summary>
        public void Save(BinaryImage.ImageSourceTypes type, string key, string name, string fileName, Action<T> beforeSave)
        {
            T img = _image ?? FindImage(type, key, name);
            if (img == null)
            {
                img = (T)WORMapperBusinessBase<BinaryImage>.Create();
                img.ImageSourceType = (int)type;
                img.EmployeeID = key;
                img.FileName = string.IsNullOrEmpty(fileName) ? name : fileName;
                img.DateCreated = DateTime.Now;
            }
            BinaryImageHelper<T>.SerializeBinary(img, _values);
            if (beforeSave != null)
            {
                beforeSave(img);
            }
            if (TransactionContext.IsTransactionInProgress(WORMapperBusinessBase<BinaryImage>.DatabaseKey))
            {
                img.Update(TransactionContext.GetTransactionContext(WORMapperBusinessBase<BinaryImage>.DatabaseKey));
            }
            else
            {
                img = (T)img.Save();
            }
            _image = img;
        }
    }
}
