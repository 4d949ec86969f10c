/*
 * Drives the number pad and the key pad as the console player clicks them. Each test registers a
 * scene holding one pad component and loads it. It then sends "click Type.Method arg" lines that
 * call the pad's handlers, and reads the pad's value and its IFMoney text. The number pad keeps an
 * integer held under its limit, while the key pad edits its text as typed.
 */
using App.Resources;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job B12: the key pad and the number pad, driven as the console player clicks them.</summary>
    public class KeyPadTests : EngineTest
    {
        [Fact]
        public void NumberPadEntersDigitsDeletesResetsAndKeepsToItsLimit()
        {
            LoadScene("pad", typeof(Logic_NumberPad));
            var pad = EngineHost.Find<Logic_NumberPad>();

            ConsolePlayer.Execute("click Logic_NumberPad.OnClickNum 4");
            ConsolePlayer.Execute("click Logic_NumberPad.OnClickNum 9");
            Assert.Equal(49, pad.GetValue());
            // The field shows the same digits as the value.
            Assert.Equal("49", pad.IFMoney.text);

            ConsolePlayer.Execute("click Logic_NumberPad.OnClickNum 9");
            Assert.Equal(499, pad.GetValue());
            ConsolePlayer.Execute("click Logic_NumberPad.OnClickNum 9");   // 4999 is over the default limit of 500
            Assert.Equal(500, pad.GetValue());

            ConsolePlayer.Execute("click Logic_NumberPad.OnClickDelete");
            // Delete drops the last digit: 500 becomes 50.
            Assert.Equal(50, pad.GetValue());
            pad.OnClickNum(StringTable.GetString316());                    // the key that multiplies by ten
            Assert.Equal(500, pad.GetValue());

            ConsolePlayer.Execute("click Logic_NumberPad.OnClickReset");
            Assert.Equal(0, pad.GetValue());
            ConsolePlayer.Execute("click Logic_NumberPad.OnClickMax");
            // Max fills in the limit itself.
            Assert.Equal(500, pad.GetValue());

            pad.MaxSetting = new PadSetting(1000);                          // a new limit clears the entry
            Assert.Equal(0, pad.GetValue());
            // SetValue sets the entry directly, here to a single digit.
            pad.SetValue(7);
            ConsolePlayer.Execute("click Logic_NumberPad.OnClickDelete");  // one digit left: back to zero
            Assert.Equal(0, pad.GetValue());
        }

        [Fact]
        public void KeyPadAppendsAndDeletesRawTextAndResetsToTheTablesZero()
        {
            LoadScene("pad", typeof(Logic_KeyPad));
            var pad = EngineHost.Find<Logic_KeyPad>();

            ConsolePlayer.Execute("click Logic_KeyPad.OnClickNum 1");
            ConsolePlayer.Execute("click Logic_KeyPad.OnClickNum 2");
            // Digits are appended to the text as they come.
            Assert.Equal("12", pad.IFMoney.text);
            ConsolePlayer.Execute("click Logic_KeyPad.OnClickDelete");
            ConsolePlayer.Execute("click Logic_KeyPad.OnClickDelete");
            ConsolePlayer.Execute("click Logic_KeyPad.OnClickDelete");     // nothing left to delete
            // Deleting past the empty text leaves it empty instead of failing.
            Assert.Equal("", pad.IFMoney.text);

            ConsolePlayer.Execute("click Logic_KeyPad.OnClickReset");
            // Reset writes the string table's entry, so the expected text is read from the same
            // table rather than written as a literal.
            Assert.Equal(StringTable.GetString127(), pad.IFMoney.text);
        }
    }
}
