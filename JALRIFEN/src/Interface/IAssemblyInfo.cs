namespace JALRIFEN.Interface
{
    public interface IAssemblyInfo
    {
        string GetVersion();
    }
}
