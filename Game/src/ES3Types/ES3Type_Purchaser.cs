/*
 * Saves and loads the bool noad of a Purchaser component through ES3, under the key "noad".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("noad")]
	public class ES3Type_Purchaser : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Purchaser() : base(typeof(Purchaser))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Purchaser)obj;
			
			writer.WriteProperty("noad", instance.noad, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Purchaser)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "noad":
						instance.noad = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Keys other than noad are skipped. If noad is absent, the component keeps
					// whatever value it already had.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
