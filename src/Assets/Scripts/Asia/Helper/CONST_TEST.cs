public class CONST_TEST
{
    //A game id to open straight from the start, -1: off
    public static int TEST_RUN_INGAME = -1;
}
