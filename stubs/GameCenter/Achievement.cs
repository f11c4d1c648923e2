// Stands in for the GameCenter plugin's achievement record.
namespace GameCenter
{
    public class Achievement
    {
        public string AchievementID;
    }
}
