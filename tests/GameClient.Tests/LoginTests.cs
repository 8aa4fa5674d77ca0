/*
 * Pins the return codes of LoginController.checkName: -3 for a 5- or 16-character name, -1 for one
 * with an underscore, -4 for "aaaaaa" and "0123456", and 1 for "234567" and "user01".
 */
using Xunit;

public class LoginTests
{
    [Fact]
    public void CheckNameRefusesLengthSpecialCharactersAndSimplePasswords()
    {
        Assert.Equal(-3, LoginController.checkName("abc12"));
        Assert.Equal(-3, LoginController.checkName("abcdefgh12345678"));
        Assert.Equal(-1, LoginController.checkName("user_01"));
        Assert.Equal(-4, LoginController.checkName("aaaaaa"));
        Assert.Equal(-4, LoginController.checkName("0123456"));
        Assert.Equal(1, LoginController.checkName("234567"));
        Assert.Equal(1, LoginController.checkName("user01"));
    }
}
