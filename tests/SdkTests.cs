/*
 * Unit tests for the BackEnd SDK's Param and BackendReturnObject, run without starting the game.
 * Param.GetJson is checked for key order, nesting and dropped keys. The return object is checked
 * for status classification and for the readers over its JSON body.
 */
using System.Collections.Generic;
using BackEnd;
using Xunit;

public class ParamTests
{
    [Fact]
    public void GetJsonOrdersKeysOrdinallyAndNestsDictionaries()
    {
        var param = new Param();
        param.Add("b", 2);
        param.Add("B", "x");
        param.Add("a", true);
        param.Add("d", new Dictionary<string, int> { { "z", 1 }, { "y", 2 } });
        // Ordinal order puts "B" before "a" and "b", and the nested dictionary's keys are sorted
        // too.
        Assert.Equal("{\"B\":\"x\",\"a\":true,\"b\":2,\"d\":{\"y\":2,\"z\":1}}", param.GetJson());

        var inner = new Param();                                       // Params in arrays and dictionaries keep their values
        inner.Add("k", 1);
        var nested = new Param();
        nested.Add("a", new[] { inner });
        nested.Add("d", new Dictionary<string, Param> { { "p", inner } });
        nested.Add("n", new Dictionary<string, Dictionary<string, Param>> { { "q", new Dictionary<string, Param> { { "p", inner } } } });
        Assert.Equal("{\"a\":[{\"k\":1}],\"d\":{\"p\":{\"k\":1}},\"n\":{\"q\":{\"p\":{\"k\":1}}}}", nested.GetJson());
    }

    [Fact]
    public void KeyStartingWithDigitIsDroppedWithWarning()
    {
        var output = new System.IO.StringWriter();
        // Console output is captured so the warning can be read.
        System.Console.SetOut(output);
        var param = new Param();
        param.Add("1abc", "x");
        param.Add("abc1", "y");
        param.Add("d", new Dictionary<string, string> { { "2k", "v" }, { "k", "w" } });
        // Keys starting with a digit are dropped both at the top level and inside dictionaries.
        Assert.Equal("{\"abc1\":\"y\",\"d\":{\"k\":\"w\"}}", param.GetJson());
        Assert.Contains("the Key '1abc' is not validated", output.ToString());
    }
}

public class BackendReturnObjectTests
{
    /// <summary>
    /// Builds a reply from a status string and a raw JSON body.
    /// </summary>
    static BackendReturnObject Reply(string status, string body)
    {
        var bro = new BackendReturnObject();
        bro.SetStatusCode(status);
        bro.SetReturnValue(body);
        return bro;
    }

    [Fact]
    public void SuccessOnlyFor200_201_204_208()
    {
        foreach (string ok in new[] { "200", "201", "204", "208" }) Assert.True(Reply(ok, "{}").IsSuccess());
        // 202 counts as failure although it is a 2xx code, and so does a null status.
        foreach (string no in new[] { "202", "400", "500", null }) Assert.False(Reply(no, "{}").IsSuccess());
        Assert.True(Reply("503", "{}").IsServerError());
        Assert.False(Reply("404", "{}").IsServerError());
        Assert.False(Reply("200", "{}").IsServerError());
    }

    [Fact]
    public void ReadersFindRowsInDateAndFirstKey()
    {
        var bro = Reply("200", "{\"rows\":[{\"title\":{\"S\":\"A\"}}],\"inDate\":\"2026-01-01\",\"firstKey\":{\"inDate\":{\"S\":\"k\"}}}");
        Assert.Equal("A", bro.Rows()[0]["title"]["S"].ToString());
        Assert.Equal("2026-01-01", bro.GetInDate());
        Assert.Equal("{\"inDate\":{\"S\":\"k\"}}", bro.FirstKeyString());

        // On an empty body each reader falls back: GetInDate returns "not found Key", Rows is not
        // an array and FirstKeyString is empty.
        var empty = Reply("200", "{}");
        Assert.Equal("not found Key", empty.GetInDate());
        Assert.False(empty.HasInDate());
        Assert.False(empty.Rows().IsArray);
        Assert.Equal("", empty.FirstKeyString());
    }
}
