/*
 * Saves and loads thirteen Timer fields through ES3: four floats (daysecond, checksecond, second,
 * hourcheck), eight ints and the bool stop. WriteComponent writes them in a fixed order.
 * ReadComponent iterates the stored keys, assigns each known one and skips the rest, so an absent
 * key leaves its field untouched. The key strings in the attribute, the writer and the reader must
 * match exactly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("daysecond", "checksecond", "second", "hourcheck", "day", "daycheck", "week", "weekcheck", "month", "monthcheck", "year", "hour", "stop")]
	public class ES3Type_Timer : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Timer() : base(typeof(Timer))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Timer)obj;
			
			// The four float fields use ES3Type_float, and the reader must use the same ES3Type
			// with System.Single for them.
			writer.WriteProperty("daysecond", instance.daysecond, ES3Type_float.Instance);
			writer.WriteProperty("checksecond", instance.checksecond, ES3Type_float.Instance);
			writer.WriteProperty("second", instance.second, ES3Type_float.Instance);
			writer.WriteProperty("hourcheck", instance.hourcheck, ES3Type_float.Instance);
			writer.WriteProperty("day", instance.day, ES3Type_int.Instance);
			writer.WriteProperty("daycheck", instance.daycheck, ES3Type_int.Instance);
			writer.WriteProperty("week", instance.week, ES3Type_int.Instance);
			writer.WriteProperty("weekcheck", instance.weekcheck, ES3Type_int.Instance);
			writer.WriteProperty("month", instance.month, ES3Type_int.Instance);
			writer.WriteProperty("monthcheck", instance.monthcheck, ES3Type_int.Instance);
			writer.WriteProperty("year", instance.year, ES3Type_int.Instance);
			writer.WriteProperty("hour", instance.hour, ES3Type_int.Instance);
			// stop is written last, but this order carries no meaning for loading, because
			// ReadComponent dispatches by key name.
			writer.WriteProperty("stop", instance.stop, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Timer)obj;
			// Each iteration consumes exactly one value, either through a Read call or through
			// Skip, which keeps the reader aligned with the next key.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "daysecond":
						instance.daysecond = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "checksecond":
						instance.checksecond = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "second":
						instance.second = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "hourcheck":
						instance.hourcheck = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "day":
						instance.day = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "daycheck":
						instance.daycheck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "week":
						instance.week = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "weekcheck":
						instance.weekcheck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "month":
						instance.month = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "monthcheck":
						instance.monthcheck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "year":
						instance.year = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "hour":
						instance.hour = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// A missing stop key leaves the component's current stop value in place.
					case "stop":
						instance.stop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
