using Xunit;

// The save strings keep each perk level as a letter (WeaponManager reads and writes them through DataManager).
public class SaveStringTests
{
    [Fact]
    public void LettersAndNumbersTurnIntoEachOther()
    {
        using (GameHost game = new GameHost())
        {
            object data = game.Static("DataManager", "instance");
            System.Type type = data.GetType();
            for (int n = 0; n < 26; n++)
            {
                string letter = (string)type.GetMethod("AlphabetFromNumbre").Invoke(data, new object[] { n });
                Assert.Equal(((char)('a' + n)).ToString(), letter);
                Assert.Equal(n, type.GetMethod("IntFromAlphabet").Invoke(data, new object[] { letter }));
            }
            Assert.Equal(0, type.GetMethod("IntFromAlphabet").Invoke(data, new object[] { "?" }));
        }
    }
}
