/*
 * Saves and loads a SceneController's ID and password strings and its noad flag through ES3, each
 * under a key equal to the field name. ReadComponent matches keys by name, so their stored order
 * is irrelevant, and it skips any key it does not know.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("ID", "password", "noad")]
	public class ES3Type_SceneController : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_SceneController() : base(typeof(SceneController))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (SceneController)obj;
			
			writer.WriteProperty("ID", instance.ID, ES3Type_string.Instance);
			writer.WriteProperty("password", instance.password, ES3Type_string.Instance);
			writer.WriteProperty("noad", instance.noad, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (SceneController)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ID":
						instance.ID = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "password":
						instance.password = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// This noad is stored separately from the noad key that ES3Type_Purchaser
					// writes for a Purchaser component.
					case "noad":
						instance.noad = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
