/*
 * Holds one server response as strings: status code, error code, message and a JSON return value,
 * plus tokens and authorisation codes that only code inside the assembly can set. Each JSON helper
 * parses returnValue afresh with LitJson and checks a top-level key through JsonDataContaionsKey.
 * When the key is absent, a helper gives an empty JsonData, an empty string, false or a fixed text
 * instead. IsSuccess and IsServerError classify the status code string.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BackEnd
{
  public class BackendReturnObject
  {
    private bool isSuccess;
    private string statusCode;
    private string errorCode;
    private string message;
    private string returnValue;

    private string authorizeCode;
    private string accessToken;
    private string refreshToken; 
    /// <summary>
    /// A separate field from authorizeCode; GetAutorizeCode and SetAutohrizeCode read and write
    /// this one, while GetAuthorizeCode and SetAuthorizeCode use the other.
    /// </summary>
    private string AuthorizeCode;

    /// <summary>
    /// Resets only the four response fields; tokens and authorisation codes keep their values.
    /// </summary>
    public void Clear()
    {
      statusCode = null;
      errorCode = null;
      message = null;
      returnValue = null;
    }

    protected internal string GetAccessToken()
    {
      return accessToken;
    }
    protected internal string GetRefreshToken()
    {
      return refreshToken;
    }
    protected internal string GetAuthorizeCode()
    {
      return authorizeCode;
    }

    protected internal void SetAuthorizeCode(string code)
    {
      authorizeCode = code;
    }
    protected internal void SetAccessToken(string token)
    {
      accessToken = token;
    }
    protected internal string GetAutorizeCode()
    {
      return AuthorizeCode;
    }

    protected internal void SetAutohrizeCode(string code)
    {
      AuthorizeCode = code;
    }

    protected internal void SetRefreshToken(string token)
    {
      refreshToken = token;
    }

    protected internal void SetStatusCode(string code)
    {
      statusCode = code;
    }


    public string GetStatusCode()
    {
      return statusCode;
    }

    protected internal void SetErrorCode(string code)
    {
      errorCode = code;
    }

    public string GetErrorCode()
    {
      return errorCode;
    }

    protected internal void SetMessage(string code)
    {
      message = code;
    }

    public string GetMessage()
    {
      return message;
    }

    protected internal void SetReturnValue(string code)
    {
      returnValue = code;
    }

    public string GetReturnValue()
    {
      return returnValue;
    }


    /// <summary>
    /// string 값으로 리턴되는 returnValue의 값을 LitJson형태로 리턴합니다. 
    /// </summary>
    public JsonData GetReturnValuetoJSON()
    {
      return JsonMapper.ToObject(returnValue);
    }

    public override string ToString()
    {
      // Only non-null fields are listed, one per line; a response with status "200" and a body
      // gives exactly two lines.
      string ret = "";

      if (statusCode != null)
      {
        ret += "statusCode : " + statusCode + "\n";
      }

      if (errorCode != null)
      {
        ret += "errorCode : " + errorCode + "\n";
      }

      if (message != null)
      {
        ret += "message : " + message + "\n";
      }

      if (returnValue != null)
      {
        ret += "returnValue : " + returnValue + "\n";
      }

      return ret;
    }

        /// <summary>
    /// 리턴 값 중에 rows라는 사전입니다.
    /// </summary>
    public JsonData Rows()
    {
      JsonData ret = new JsonData();

      JsonData data = JsonMapper.ToObject(returnValue);

      // Without a top-level rows key the caller gets a new, empty JsonData rather than null.
      if (JsonDataContaionsKey(data, "rows"))
      {
        ret = data["rows"];
      }

      return ret;
    }

    public bool HasInDate()
    {
      JsonData data = JsonMapper.ToObject(returnValue);

      if (JsonDataContaionsKey(data, "inDate"))
      {
        return true;
      }
      else
      {
        // Logs a warning whenever inDate is absent, whereas HasFirstKey stays silent.
        Debug.LogWarning("not found key");
        return false;
      }
    }

    /// <summary>
    /// 리턴 값 중에 inDate라는 사전입니다.
    /// </summary>
    public string GetInDate()
    {
      JsonData data = JsonMapper.ToObject(returnValue);

      if (JsonDataContaionsKey(data, "inDate"))
      {
        return data["inDate"].ToString();
      }
      else
      {
        // A missing key yields this literal text rather than null, so a caller has to use
        // HasInDate to detect absence.
        return "not found Key";
      }
    }

    /// <summary>
    /// 리턴 값 중에 rows의 첫번때 index 값입니다.
    /// </summary>
    public JsonData FirstKey()
    {
      JsonData ret = new JsonData();

      JsonData data = JsonMapper.ToObject(returnValue);

      if (JsonDataContaionsKey(data, "firstKey"))
      {
        ret = data["firstKey"];
      }

      return ret;
    }
        /// <summary>
    /// 리턴 값 중에 rows의 첫번때 index 값입니다. string형태 입니다.
    /// </summary>
    public string FirstKeyString()
    {
      string ret = "";

      JsonData data = JsonMapper.ToObject(returnValue);

      if (JsonDataContaionsKey(data, "firstKey"))
      {
        // ToJson serialises the firstKey value, so an object value comes back as JSON text, not a
        // flat string.
        ret = data["firstKey"].ToJson();
      }

      return ret;
    }
        /// <summary>
    /// firstKey가 있는 지 확인합니다.
    /// </summary>
    public bool HasFirstKey()
    {
      JsonData data = JsonMapper.ToObject(returnValue);

      if (JsonDataContaionsKey(data, "firstKey"))
      {
        return true;
      }
      else
      {
        return false;
      }
    }


    /// <summary>
    /// 요청에 성공했는지 체크합니다. Status Code가 200, 201, 204, 208 일 경우 true를 return 합니다.
    /// </summary>
    public bool IsSuccess()
    {
      // Matches exact strings: "200" passes, while "202" or a null code returns false.
      switch (statusCode)
      {
        case "200":
        case "201":
        case "204":
        case "208":
          return true;
      }

      return false;
    }


    public bool JsonDataContaionsKey(JsonData data, string key)
    {
      bool ret = false;

      if (data == null)
        return ret;

      // Only a JSON object can hold keys; arrays and scalars give false before any lookup.
      if (data.IsObject == false)
        return ret;

      IDictionary dictionary = data as IDictionary;

      if (dictionary == null)
        return ret;

      ret = ret || dictionary.Contains(key);

      return ret;
    }


    /// <summary>
    /// Status Code가 500 이상이면 true를 리턴합니다.
    /// </summary>
    public bool IsServerError()
    {
      bool ret = false;

      if (!(IsSuccess()))
      {
        // Reached only when IsSuccess is false; "503" gives true and "404" gives false.
        if (short.Parse(statusCode) >= 500)
        {
          ret = true;
        }
      }

      return ret;
    }
  }
}
