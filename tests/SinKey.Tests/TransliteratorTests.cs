using SinKey.Core;
using Xunit;

namespace SinKey.Tests;

public class TransliteratorTests
{
    private readonly SinhalaTransliterator _t = new(new AppSettings());

    [Fact]
    public void DictionaryWordsConvert()
    {
        Assert.Equal("ආයුබෝවන්", _t.Convert("ayubowan"));
        Assert.Equal("මම", _t.Convert("mama"));
    }
}
