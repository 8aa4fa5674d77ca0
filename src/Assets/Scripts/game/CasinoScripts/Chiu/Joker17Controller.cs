public class Joker17Controller : HasBuyInCasino
{
}
