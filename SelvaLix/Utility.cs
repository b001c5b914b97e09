using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SelvaLix
{
	internal class Utility
	{
		/// <summary>
		/// Returns init if the file is missing or cannot be deserialized; all errors are swallowed.
		/// </summary>
		public static TYPE LoadXML<TYPE>(string file, TYPE init)
		{
			TYPE value = init;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TYPE));
				// UTF-8 without BOM matches what SaveXML writes.
				// The reader is closed also when the file cannot be deserialized.
				using (StreamReader reader = new StreamReader(file, new UTF8Encoding(false)))
				{
					value = (TYPE)serializer.Deserialize(reader);
				}
			}
			catch
			{
			}
			return value;
		}

		/// <summary>
		/// value is changed only on success; the return value tells whether it was loaded.
		/// </summary>
		public static bool LoadXML<TYPE>(string file, ref TYPE value)
		{
			bool bResult = false;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TYPE));
				// The reader is closed also when the file cannot be deserialized.
				using (StreamReader reader = new StreamReader(file, new UTF8Encoding(false)))
				{
					value = (TYPE)serializer.Deserialize(reader);
				}
				bResult = true;
			}
			catch
			{
			}
			return bResult;
		}

		/// <summary>
		/// Overwrites the file; returns false instead of throwing on any error.
		/// </summary>
		public static bool SaveXML<TYPE>(string file, TYPE value)
		{
			bool bResult = false;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TYPE));
				using (StreamWriter writer = new StreamWriter(file, false, new UTF8Encoding(false)))
				{
					serializer.Serialize(writer, value);
				}
				bResult = true;
			}
			catch
			{
			}
			return bResult;
		}
	}
}
