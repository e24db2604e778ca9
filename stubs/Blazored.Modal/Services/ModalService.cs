// Stand-in for the Blazored.Modal package: the service a host registers with AddBlazoredModal().
namespace Blazored.Modal.Services
{
    public class ModalService : IModalService
    {
    }
}
