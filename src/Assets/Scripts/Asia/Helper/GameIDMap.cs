/// <summary>
/// Looks up a game's static GameData by its id, which is simply the index in one fixed array: 0 is
/// Phỏm, 1 is Tiến lên miền Nam, and so on up to 12, Trứng phục sinh. The static constructor then
/// ties each entry to a ScreenManager state by that same index.
/// </summary>
public class GameIDMap
{
    /// <summary>
    /// The order here is the id, so inserting or moving an entry changes the id and state of every
    /// later game. numberCardDeal is 0 for Joker17, Tài xỉu and Trứng phục sinh; the last two deal
    /// no hand.
    /// </summary>
    private static GameData[] games =
    {
        new GameData("Phỏm", "Phỏm", 0, 10,
            "Mỗi người 9 lá, người đánh đầu 10 lá. Đến lượt, ăn lá vừa đánh nếu nó tạo phỏm (3 lá cùng số hoặc 3 lá liền nhau cùng chất), không thì bốc một lá, rồi đánh một lá. Hết 4 vòng thì hạ phỏm, gửi bài vào phỏm người khác; ai ít điểm rác nhất thắng. Không có phỏm là móm; hết bài rác là Ù."),
        new GameData("Tiến lên miền Nam", "TLMN", 1, 13,
            "Mỗi người 13 lá, thứ tự 3 < 4 < ... < K < A < 2, chất Bích < Tép < Rô < Cơ. Đánh lá lẻ, đôi, sám, sảnh (3 lá liền trở lên, không có 2), đôi thông hoặc tứ quý; người sau chặn bằng bộ cùng loại cao hơn. Tứ quý và đôi thông chặt được heo. Ai hết bài trước thắng."),
        new GameData("Xì tố", "Xì tố", 1, 2,
            "Mỗi người nhận 2 lá, một lá úp. Mỗi vòng chia thêm một lá ngửa và tố, theo hoặc úp bỏ. Sau lá thứ 5, ai có bộ bài mạnh nhất theo luật poker thắng cả tiền cược."),
        new GameData("Mậu binh", "Mậu binh", 1, 13,
            "Mỗi người 13 lá, xếp thành chi 1 (5 lá), chi 2 (5 lá) và chi cuối (3 lá), chi trước phải mạnh hơn chi sau theo luật poker, không thì binh lủng. So từng chi với mọi người; thắng chi ăn tiền chi, thắng cả 3 chi là sập."),
        new GameData("Ba cây", "Ba cây", 1, 3,
            "Mỗi người 3 lá. Điểm là hàng đơn vị của tổng: A là 1, 10 J Q K là 10. Ba lá J Q K là ba tây, cao nhất. Người nhiều điểm hơn nhà cái thắng tiền cược."),
        new GameData("Liêng", "Liêng", 1, 3,
            "Mỗi người 3 lá, tố theo vòng. Sáp (3 lá cùng số) > liêng (3 lá liền nhau) > ảnh (3 lá J Q K) > điểm (hàng đơn vị của tổng). Người còn lại cuối cùng hoặc có bài cao nhất thắng."),
        new GameData("Sâm", "Sâm", 1, 10,
            "Mỗi người 10 lá, luật gần như Tiến lên nhưng không xét chất, không có đôi thông; sảnh được đi A-2-3. Tứ quý chặt được heo. Ai có bài chắc thắng thì báo sâm: thắng lớn, bị chặn thì đền."),
        new GameData("Joker17", "Joker17", 1, 0,
            "Tố theo vòng như Xì tố, có lượt đổi bài; bộ bài mạnh nhất thắng."),
        new GameData("Poker", "Poker", 1, 2,
            "Mỗi người 2 lá riêng, bàn mở dần 5 lá chung, tố sau mỗi lần mở. Bộ 5 lá mạnh nhất từ 7 lá thắng: thùng phá sảnh > tứ quý > cù lũ > thùng > sảnh > sám cô > thú > đôi > mậu thầu."),
        new GameData("Chắn", "Chắn", 2, 19,
            "Bộ bài 100 lá, mỗi người 19 lá. Ăn, bốc và đánh để ghép chắn (2 lá giống nhau) và cạ; ai ù trước thắng, cước ù càng cao thắng càng lớn."),
        new GameData("MiniPoker", "MiniPoker", 1, 5,
            "Mỗi lần quay ra 5 lá; bộ poker càng mạnh thưởng càng lớn, thùng phá sảnh lớn ăn hũ."),
        new GameData("Tài xỉu", "Tài xỉu", 1, 0,
            "Đặt cửa Tài hoặc Xỉu trước khi hết giờ. Ba xúc xắc tổng 11 đến 18 là Tài, 3 đến 10 là Xỉu; đoán đúng nhận gấp đôi."),
        new GameData("Trứng phục sinh", "Trứng PS", 1, 0,
            "Chọn mức cược rồi quay; các hàng trứng giống nhau mang về tiền thưởng theo bảng thưởng."),
    };

    static GameIDMap()
    {
        for (int i = 0; i < games.Length; i++)
        {
            // Assumes StateGame lists the game states in this array's order, starting at PHOM. For
            // example, Ba cây at index 4 gets PHOM + 4.
            games[i].stateGame = ScreenManager.StateGame.PHOM + i;
        }
    }

    public static GameData Get(int gameID)
    {
        // There is no range check, so an id outside 0 to 12 throws IndexOutOfRangeException. The
        // same shared object is returned each time, so a change made through one caller is seen by
        // all.
        return games[gameID];
    }
}
