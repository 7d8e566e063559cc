/*
 * Builds pending records from mapped business objects and exports stored records as XML.
 * CopyFields is the shared step: it walks the source type's mapped columns and copies each
 * matching public property onto a business object obtained through WORMapperBusinessBase<T>. The
 * create and update methods then save that object only when it is valid. Deletion goes through
 * TableReferenceObject. The two CreateXmlImport overloads load each record by key and write one
 * Item element per record under a root element named by ObjectType, keeping only the columns that
 * the target type also maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Xml;
using System.IO;
using ValviVik.PrireZa.Util;
using Csla.WORMapper.Util;
using Csla.WORMapper;
using Csla;
using Csla.Core;
// Both ValviVik.PrireZa.Util and Csla.WORMapper.Util have a ReflectHelper; the three-argument
// GetProperty used here is the data layer's.
using ReflectHelper = ValviVik.PrireZa.Util.ReflectHelper;
namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {

        #region "Pending Records Methods"

        /// <summary>
        /// Creates a fresh T, fills it from obj and saves it. If the object is invalid after
        /// copying, nothing is saved and no error is raised, so a caller cannot tell from this
        /// method whether the record was stored.
        /// </summary>
        public static void CreatePendingRecord<T>(Object obj)
        where T : Csla.WORMapper.WORMapperBusinessBase<T>
        {
            T tObj = WORMapperBusinessBase<T>.Create();
            //copy the fields from the source object to the object that will be saved.
            CopyFields(obj, tObj);

            if (tObj.IsValid)
            {
                //save the new object.
                tObj = ((BusinessBase<T>)tObj).Save();
            }
        }

        /// <summary>
        /// Only columns mapped on obj's type are considered, and the property is resolved on
        /// destination's type by the mapped name. A column with no mapped name, or with no public
        /// instance property of that name on the destination, is skipped without error.
        /// </summary>
        internal static void CopyFields(object obj, object destination)
        {
            DataColumnInfoCollection objColumnInfo;
            //the columns come from the mappings of the source type.
            objColumnInfo = DatabaseHelper.GetColumnInfoCollection(obj.GetType());

            foreach (DataColumnInfo colInfo in objColumnInfo.Columns)
            {
                string str = colInfo.MappedPropertyName;
                if (str != null)
                {
                    PropertyInfo objPropertyInfo = ReflectHelper.GetProperty(destination.GetType(), str, BindingFlags.Public | BindingFlags.Instance);
                    if (objPropertyInfo != null)
                    {
                        object val = objPropertyInfo.GetValue(obj, null);
                        objPropertyInfo.SetValue(destination, val, null);
                    }

                }
            }

        }


        /// <summary>
        /// Loads the stored T whose key equals obj's primary key and falls back to a new T when
        /// none is found, so the method either updates or inserts. obj must implement IPrimaryKey,
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        public static void UpdatePendingRecord<T>(Object obj)
        where T : Csla.WORMapper.WORMapperBusinessBase<T>
        {
            
            
            
            // Get the object by Id.
            T tObj = WORMapperBusinessBase<T>.Get(((IPrimaryKey)obj).GetPrimaryKeyValue());
            
            if (tObj == null)
            {
                tObj = WORMapperBusinessBase<T>.Create();
            }
            
            //copy the fields from the source object to the object that will be saved.
            CopyFields(obj, tObj);

            
                // As in CreatePendingRecord, an object that fails validation is left unsaved
                // without any error.
                if (tObj.IsValid)
                {
                    //save the object.
                    ((ISavable)tObj).Save();
                }


            
        }

        /// <summary>
        /// Any failure during the delete is rethrown as a plain Exception that carries only the
        /// original message, so callers see neither the original exception type nor its stack.
        /// </summary>
        public static void DeletePendingObject<T>(int recordID)
        where T : Csla.WORMapper.WORMapperBusinessBase<T>
        {
            T tObj = WORMapperBusinessBase<T>.Get(recordID);
            TableReferenceObject robj = new TableReferenceObject(tObj);
            try
            {
                //there are some records that can have other records which will prevent the record from being deleted.
                //an example would be when you try and delete a user that has added records.
                robj.DeleteObject();
            }
            catch (Exception e)
            {
                //just pass back the error and a dialog is generated in the parent container.
                throw new Exception(e.Message);
            }
        }


        #endregion

        #region "Other Methods"

        /// <summary>
        /// selectedrecs is a comma-separated list of keys, and each key is passed to Get as a
        /// string. The result is one indented XML document written to sw, with a root element named
        /// ObjectType that holds one Item for each record found. Keys that are empty or match no
        /// record produce no Item.
        /// </summary>
        public static void CreateXmlImport<T>(String ObjectType, Type _type, String selectedrecs, StringWriter sw)
            where T : Csla.WORMapper.WORMapperBusinessBase<T>
        {
            


            //Build XML Document
            using (XmlTextWriter textWriter = new XmlTextWriter(sw))
            {
                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteStartDocument();
                textWriter.WriteStartElement(ObjectType);
                //split the comma separated ids of the selected records.
                string[] sArray = selectedrecs.Split(',');
                // For "3,,7," Split yields "3", "", "7" and "", so only 3 and 7 are looked up.
                foreach (string id in sArray)
                {
                    if (!String.IsNullOrEmpty(id))
                    {
                        T tObj = WORMapperBusinessBase<T>.Get(id);
                        if (tObj != null)
                        {
                            textWriter.WriteStartElement("Item");

                            DataColumnInfoCollection objtColumnInfo, objColumnInfo;

                            objtColumnInfo = DatabaseHelper.GetColumnInfoCollection(tObj.GetType());

                            // _type decides which of the record's columns are exported: a column
                            // is written only when _type maps a column with the same name.
                            objColumnInfo = DatabaseHelper.GetColumnInfoCollection(_type);

                            //loop through each record and write the data to the XML Document.
                            foreach (DataColumnInfo colInfo in objtColumnInfo.Columns)
                            {
                                string str = colInfo.MappedPropertyName;
                                DataColumnInfo objChildColumnInfo = objColumnInfo.FindColumn(str);

                                // When _type has no column of that name, the employee and user id
                                // properties fall back to _type's ID column. For example, User2ID
                                // is still exported when _type maps only ID. The fallback only
                                // decides whether the column is included; the element name and the
                                // value still come from User2ID on the record.
                                if (objChildColumnInfo == null)
                                {
                                    switch (str)
                                    {
                                        case "EmpId":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;

                                        case "User1ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;
                                        case "User2ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;
                                        case "User3ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;
                                        case "User4ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;
                                        case "User5ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;
                                        case "User6ID":
                                            objChildColumnInfo = objColumnInfo.FindColumn("ID"); break;


                                    }
                                }

                                if ((str != null) && (objChildColumnInfo!=null))
                                {
                                    PropertyInfo objPropertyInfo = ReflectHelper.GetProperty(tObj.GetType(), str, BindingFlags.Public | BindingFlags.Instance);
                                    if (objPropertyInfo != null)
                                    {
                                        // A null value is written as empty text, and any other
                                        // value is written through ToString. The element name is
                                        // the mapped property name upper-cased with the invariant
                                        // culture, so User2ID becomes USER2ID.
                                        Object val = ((objPropertyInfo.GetValue(tObj, null) != null) ? (objPropertyInfo.GetValue(tObj, null)) : (String.Empty));
                                        textWriter.WriteElementString(str.ToUpperInvariant(), val.ToString());
                                    }
                                }
                            }

                            textWriter.WriteEndElement();
                        }
                    }
                }


                // Closes the ObjectType root element before the writer is flushed and closed,
                // which leaves the finished XML text in sw for the caller.
                textWriter.WriteEndElement();
                textWriter.Flush();
                textWriter.Close();
                sw.Flush();
            }
        }


        /// <summary>
        /// Produces the same document shape as the string overload, but each element of data is
        /// handed to Get as the key itself. There is no fallback to an ID column here, so EmpId and
        /// the UserNID columns are written only when type maps them under their own names.
        /// </summary>
        internal static void CreateXmlImport<T>(string ObjectType, Type type, IList data, StringWriter sw)
          where T : Csla.WORMapper.WORMapperBusinessBase<T>
        {
            //Build XML Document
            using (XmlTextWriter textWriter = new XmlTextWriter(sw))
            {
                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteStartDocument();
                textWriter.WriteStartElement(ObjectType);
                foreach (object obj in data)
                {
                    T tObj = WORMapperBusinessBase<T>.Get(obj);
                    if (tObj != null)
                    {
                        textWriter.WriteStartElement("Item");

                        DataColumnInfoCollection objtColumnInfo, objColumnInfo;

                        // Column info for both types is looked up again for every record, and the
                        // record's own type drives the order in which elements appear.
                        objtColumnInfo = DatabaseHelper.GetColumnInfoCollection(tObj.GetType());

                        objColumnInfo = DatabaseHelper.GetColumnInfoCollection(type);

                        //loop through each record and write the data to the XML Document.
                        foreach (DataColumnInfo colInfo in objtColumnInfo.Columns)
                        {
                            string str = colInfo.MappedPropertyName;
                            DataColumnInfo objChildColumnInfo = objColumnInfo.FindColumn(str);
                            if ((str != null) && (objChildColumnInfo != null))
                            {
                                PropertyInfo objPropertyInfo = ReflectHelper.GetProperty(tObj.GetType(), str, BindingFlags.Public | BindingFlags.Instance);
                                if (objPropertyInfo != null)
                                {
                                    Object val = ((objPropertyInfo.GetValue(tObj, null) != null) ? (objPropertyInfo.GetValue(tObj, null)) : (String.Empty));
                                    textWriter.WriteElementString(str.ToUpperInvariant(), val.ToString());
                                }
                            }
                        }

                        textWriter.WriteEndElement();
                    }
                }

                
                textWriter.WriteEndElement();
                textWriter.Flush();
                textWriter.Close();
                sw.Flush();
            }
        }
        #endregion

    }
}
