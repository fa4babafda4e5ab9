/*
 * Checks StringManager lookups: texts in the default language and after switching to French,
 * dialog sequences by id, and that changing a returned sequence leaves later lookups of the same
 * id unchanged.
 */
using RC;
using Xunit;

public class StringManagerTests : SceneTest
{
    [Fact]
    public void TextsAndSequences()
    {
        StringManager strings = Add<StringManager>("Strings");
        Assert.Equal("Ouch!", strings.GetText(rc_string.D_ouch));
        strings.SetLanguage("Francais");
        Assert.Equal("Francais", strings.GetCurrentLanguage());
        Assert.Equal("Aïe !", strings.GetText(rc_string.D_ouch));
        Assert.Equal("Credits", strings.GetText(rc_string.Credits));
        DialogSequence sequence = strings.GetDialogSequence("1_2_ep");
        Assert.Equal("Satura: D_1_2_ep2", sequence.Dialogs[1].ToString());
        sequence.AnyBehaviour = DialogBehaviour.Override;
        Assert.Equal(DialogBehaviour.Ordered, strings.GetDialogSequence("1_2_ep").AnyBehaviour);
        // An id with no dialog sequence is expected to give null.
        Assert.Null(strings.GetDialogSequence("1_2_sp"));
    }
}
