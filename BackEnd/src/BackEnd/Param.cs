/*
 * Builds a key/value set for a request body and serialises it with LitJson. Entries go into a
 * SortedList with ordinal comparison, so the JSON keys come out sorted whatever order they were
 * added in. Every Add overload except Add(string) goes through AddValue or AddDic, which drop keys
 * starting with a digit. A nested Param is stored as its own SortedList, and each dictionary is
 * copied into a new SortedList whose values ToValue converts recursively.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BackEnd
{
  public class Param
  {
    /// <summary>
    /// Ordinal ordering compares char codes, so "Zeta" sorts before "alpha".
    /// </summary>
    private SortedList values;
    public Param()
    {
      values = new SortedList(StringComparer.Ordinal);
    }

    void AddValue<T>(string key, T keyValue)
    {
      if (ValidateKey(key))
      {
        // SortedList.Add throws ArgumentException on a repeated key, so each key can be added only
        // once until Clear.
        values.Add(key, keyValue);
      }
    }

    public void Add(string key)
    {
      // Stores an empty string and skips ValidateKey, so a key starting with a digit is accepted
      // here.
      values.Add(key, "");
    }

    /// <summary>
    /// String 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, string keyValue)
    {
      AddValue(key, keyValue);
    }

    /// <summary>
    /// Int 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, int keyValue)
    {
      AddValue(key, keyValue);
    }

    /// <summary>
    /// Double 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, double keyValue)
    {
      AddValue(key, keyValue);
    }

    /// <summary>
    /// long 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, long keyValue)
    {
      AddValue(key,keyValue);
    }

    /// <summary>
    /// Bool 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, bool keyValue)
    {
      AddValue(key, keyValue);
    }

        /// <summary>
    /// Param 타입의 Key, Value를 추가합니다.
    /// </summary>
    public void Add(string key, Param keyValue)
    {
      // GetValue hands over that Param's own list, so later changes to it also show up in this
      // Param.
      AddValue(key, keyValue.GetValue());
    }

    public void Add(string key, string[] keyValue)
    {
      AddValue(key, keyValue);
    }

    public void Add(string key, int[] keyValue)
    {
      AddValue(key, keyValue);
    }

    public void Add(string key, double[] keyValue)
    {
      AddValue(key, keyValue);
    }

    public void Add(string key, bool[] keyValue)
    {
      AddValue(key, keyValue);
    }

    public void Add(string key, Param[] keyValue)
    {
      // Each element becomes its SortedList, so an array of Params serialises as an array of JSON
      // objects.
      AddValue(key, Array.ConvertAll(keyValue, param => param.GetValue()));
    }


    void AddDic<T>(string key, Dictionary<string, T> keyValue)
    {
      // SortedList를 감싸줄 Dictiionary keyValue 입니다.
      if (ValidateKey(key))
      {
        // This inner list uses the default, culture-sensitive comparer, unlike the ordinal outer
        // list.
        SortedList KeyListValue = new SortedList();

        foreach (KeyValuePair<string, T> value in keyValue)
        {
          // A nested key starting with a digit is dropped with a warning, while the outer key is
          // still added.
          if (ValidateKey(value.Key))
          {
            // For Dictionary<string, Dictionary<string, Param>>, each inner dictionary becomes a
            // Dictionary<string, object> whose Params become SortedLists.
            KeyListValue.Add(value.Key, ToValue(value.Value));
          }
        }

        values.Add(key, KeyListValue);
      }
    }

    // A Param, here or in a nested dictionary, is stored as its list of values, as
    // Add(key, Param) does, so that its keys reach the JSON.
    static object ToValue(object value)
    {
      Param param = value as Param;
      if (param != null)
      {
        return param.GetValue();
      }
      IDictionary dic = value as IDictionary;
      if (dic == null)
      {
        return value;
      }
      Dictionary<string, object> list = new Dictionary<string, object>();
      foreach (DictionaryEntry entry in dic)
      {
        // Keys at this depth are cast to string and are not passed through ValidateKey.
        list.Add((string)entry.Key, ToValue(entry.Value));
      }
      return list;
    }

    public void Add(string key, Dictionary<string, string> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, int> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, double> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, bool> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Param> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, string>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, int>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, double>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, bool>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Param>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Dictionary<string, string>>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Dictionary<string, int>>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Dictionary<string, double>>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Dictionary<string, bool>>> keyValue)
    {
      AddDic(key, keyValue);
    }

    public void Add(string key, Dictionary<string, Dictionary<string, Dictionary<string, Param>>> keyValue)
    {
      AddDic(key, keyValue);
    }

    internal bool ValidateKey(string key)
    {
      bool ret = false;

      try
      {
        // "1st" parses as 1, so it logs a warning and returns false. "level1" makes int.Parse
        // throw and returns true, as does an empty key, where Substring throws.
        int.Parse(key.Substring(0, 1));
        Debug.LogWarning(string.Format("the Key '{0}' is not validated", key));
      }
      catch (Exception)
      {
        ret = true;
      }

      return ret;
    }

    /// <summary>
    /// 입력된 값을 모두 지웁니다.
    /// </summary>
    public void Clear()
    {
      values.Clear();
    }

    /// <summary>
    /// Json으로 파싱한 값을 리턴합니다.
    /// </summary>
    public string GetJson()
    {
      // Entries serialise in list order, and nested Params appear as JSON objects.
      return JsonMapper.ToJson(values);
    }

    public SortedList GetValue()
    {
      return values;
    }

  }

}
