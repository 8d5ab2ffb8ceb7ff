// The maker's holder of a build version string such as "1.0.2115".
public class VersionContainer
{
    private readonly string _version;

    public VersionContainer(string version)
    {
        _version = version;
    }

    public override string ToString()
    {
        return _version;
    }
}
