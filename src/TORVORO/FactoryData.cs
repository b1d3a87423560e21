/*
 * Builds a typed lookup table from a tab-separated text resource: the first row names the fields
 * of T, the second gives each column's type, and every later row becomes one T filled in by
 * reflection. Init builds the single shared instance on first use and stores it only if parsing
 * finishes; GetInstance just returns it. The access methods then read the parsed list by position
 * or by comparing one named field against a value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace TORVORO
{
	public class FactoryData<T>
		where T : new ()	
	{	

		#region ATTRIBUTES
		private Type m_type;
		private List<T> m_list;	
		#endregion
		
		#region SINGLETON
		private static FactoryData<T> s_instance;

		private FactoryData(string dataPath)
		{
			object loadData = Resources.Load(dataPath);
			if (loadData == null)
				return;
			
			TextAsset data = (TextAsset)loadData;
			if (data == null)
				return;
			
			m_type = typeof(T);
			m_list = new List<T>();
			
			string[] rows = data.text.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.None);
			
			string[] fieldNames = rows[0].Split(new string[]{"\t"}, StringSplitOptions.None);
			string[] fieldTypes = rows[1].Split(new string[]{"\t"}, StringSplitOptions.None);
			
			for (int i = 2; i < rows.Length; i++)
			{
				// A blank row, such as the one after a trailing newline, holds no item.
				if (rows[i].Trim().Length == 0)
					continue;
				// For a value type, default(T) is non-null and is used as is; for a class,
				// default(T) is null, so a new T is constructed.
				T item = default(T) != null ? default(T) : new T();
				string[] values = rows[i].Split(new string[]{"\t"}, StringSplitOptions.None);
				
				for (int j = 0; j < values.Length; j++)
				{
					// Public and private instance fields both qualify; a column whose name matches
					// no field is skipped.
					FieldInfo field = m_type.GetField(fieldNames[j], BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
					if (field != null)
					{
						string fieldType = fieldTypes[j].ToUpper().Trim();
						string value = values[j].Trim();
						
						object valueToAssign = 0;
	                    bool isHelperOrOut = false;
						if (fieldType == "INT")
						{
		                    valueToAssign = int.Parse(value);
						}
			            else if (fieldType == "BOOL" || fieldType == "BOOLEAN")
			            {	
			                // Only the exact text "0" gives false, so "1", "false" or an empty
			                // cell all give true.
			                valueToAssign = ((value == "0") ? false : true);
			            }
			            else if (fieldType == "STRING")
			            {
		                    valueToAssign = value;
			            }
			            else if (fieldType == "HELPER" || fieldType == "OUT")
			            {						
			                isHelperOrOut = true;
			            }
			            else if (fieldType == "FLOAT")
			            {
			                // Invariant culture makes "1.5" parse the same on every device locale.
			                valueToAssign = float.Parse(value, CultureInfo.InvariantCulture);
			            }
			            else
			            {
		                    // Any type name not listed above is parsed as an int.
		                    valueToAssign = int.Parse(value);
			            }
			
			            if (!isHelperOrOut)
			            {
			                field.SetValue(item, valueToAssign);
			            }
					}
				}
				
				m_list.Add(item);
			}

			// Reached only when the resource loaded, so a missing resource leaves the instance
			// null and a later Init tries again.
			s_instance = this;
		}
		
		public static FactoryData<T> Init(string dataPath)
		{
			// Only the first successful path is loaded; later calls with another path return that
			// same table.
			if (FactoryData<T>.GetInstance() == null)
			{
				new FactoryData<T>(dataPath);
			}
			return FactoryData<T>.GetInstance();
		}
		public static FactoryData<T> GetInstance()
		{
			return s_instance;
		}
		#endregion
		
		#region ACCESS
		
		public int GetItemCount()
		{
			if (m_list == null)
				return 0;
			return m_list.Count;
		}
		
		public T GetItemAt(int index)
		{
			if (index < 0)
				return default(T);
			if (index >= m_list.Count)
				return default(T);
			return m_list[index];
		}
		
		public List<T> GetAllItensBy(string variable, object value)
		{
            List<T> list = new List<T>();
            if (m_list == null)
			    return list;
            if (m_list.Count == 0)
			    return list;
            if (m_type == null)
			    return list;
			
            FieldInfo field = m_type.GetField(variable, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (field == null)
		        return list;
			
            for (int i = 0; i < m_list.Count; i++)
            {
                // The field value is boxed, so types must match exactly: searching an INT field
                // with 3L finds nothing, though 3 does.
                if (object.Equals(value, field.GetValue(m_list[i])))
                {
                    list.Add(m_list[i]);
                }
            }
			
            // Matches keep file order, and no match gives an empty list rather than null.
            return list;
		}
		
		public T GetItemBy(string variable, object value)
		{
			if (m_list == null)
				return default(T);
			if (m_list.Count == 0)
				return default(T);
			if (m_type == null)
				return default(T);
			
			FieldInfo field = m_type.GetField(variable, BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			if (field == null)
				return default(T);
			
			for (int i = 0; i < m_list.Count; i++)
			{
				if (object.Equals(value, field.GetValue(m_list[i])))
				{
					// The first matching row in file order wins.
					return m_list[i];
				}
			}
			
			return default(T);
		}
		#endregion
	}
}
