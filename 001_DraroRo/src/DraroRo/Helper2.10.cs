namespace DraroRo
{
    public partial class Helper2
    {
    }
}
