// Stand-in for the Blazored.Modal package: the components inject this service but call none of it.
namespace Blazored.Modal.Services
{
    public interface IModalService
    {
    }
}
