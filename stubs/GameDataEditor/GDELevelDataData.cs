// Stand-in for GameDataEditor's generated level data: one level's values, filled by the game's Main.
namespace GameDataEditor
{
    public class GDELevelDataData
    {
        public string Key;
        public float Time, g1st, g2st, g3st, exmoney;
        public int nowStars, money;
        public bool isunlcok;
        public string belongscene;
    }
}
