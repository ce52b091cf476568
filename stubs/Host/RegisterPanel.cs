// Stands in for the CAD host's registration panel interfaces (RegisterPanel) and the native
// registration objects info it hands to the plug-in (RCS).
namespace RegisterPanel
{
    public interface IRegisterPanel2Mgd { }

    public interface IMgd2RegisterPanel { }

    public interface IMgd2RegisterPanelWrapper { }
}

namespace RCS
{
    public struct iRegistrationObjectsInfo { }
}
