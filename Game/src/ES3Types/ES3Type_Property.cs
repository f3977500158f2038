/*
 * Saves and loads a Property component's balances through ES3. coin and the five d-prefixed fields
 * are stored as doubles, and gem, energy and dailycustomer as ints. WriteComponent writes all nine
 * under keys that match the field names. ReadComponent assigns back only the keys it finds and
 * skips the rest. Each key's ES3Type has to agree between the two methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("coin", "gem", "energy", "dticketcoin", "dpopcorncoin", "dtipcoin", "drefundcoin", "dadcoin", "dailycustomer")]
	public class ES3Type_Property : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Property() : base(typeof(Property))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Property)obj;
			
			writer.WriteProperty("coin", instance.coin, ES3Type_double.Instance);
			writer.WriteProperty("gem", instance.gem, ES3Type_int.Instance);
			writer.WriteProperty("energy", instance.energy, ES3Type_int.Instance);
			writer.WriteProperty("dticketcoin", instance.dticketcoin, ES3Type_double.Instance);
			writer.WriteProperty("dpopcorncoin", instance.dpopcorncoin, ES3Type_double.Instance);
			writer.WriteProperty("dtipcoin", instance.dtipcoin, ES3Type_double.Instance);
			writer.WriteProperty("drefundcoin", instance.drefundcoin, ES3Type_double.Instance);
			writer.WriteProperty("dadcoin", instance.dadcoin, ES3Type_double.Instance);
			writer.WriteProperty("dailycustomer", instance.dailycustomer, ES3Type_int.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Property)obj;
			// Assignment follows the stored key order, not the field order. Adding a property
			// therefore needs three changes: a WriteProperty call, a case here and the property's
			// name in the attribute.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "coin":
						instance.coin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "gem":
						instance.gem = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "energy":
						instance.energy = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "dticketcoin":
						instance.dticketcoin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "dpopcorncoin":
						instance.dpopcorncoin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "dtipcoin":
						instance.dtipcoin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "drefundcoin":
						instance.drefundcoin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "dadcoin":
						instance.dadcoin = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "dailycustomer":
						instance.dailycustomer = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Unrecognised keys, such as those left by a renamed field, are skipped so
					// that the rest of the component still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
