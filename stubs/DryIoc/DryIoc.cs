// Stand-in for the DryIoc library, which no registry here serves: only the three types src/DryIoc/ContainerTypes.cs names.
namespace DryIoc;

public interface IResolverContext
{
}

public class Request
{
}

public class FactoryMethod
{
}
