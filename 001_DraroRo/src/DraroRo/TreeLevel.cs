/*
 * The levels of MainForm's shop tree: IniTree makes each group a root node (Level 0) and puts the
 * group's shops (IP-NickName) one level below it.
 */
namespace DraroRo
{
    public enum TreeLevel
    {
        Group = 0,
        Nick = 1
    }
}
