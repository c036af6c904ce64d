// Stands in for plug-in namespaces that the scripts name in a using directive and take nothing from: the tween library
// (DG.Tweening), the engine's ads and purchasing modules, and the game-services SDK's namespace.
namespace DG.Tweening { }

namespace UnityEngine.Advertisements { }

namespace UnityEngine.Purchasing { }

namespace ConsoliGSS { }
