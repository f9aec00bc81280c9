// Stand-ins for namespaces that src only imports (no symbol from them is used).
namespace UnityEngine.SceneManagement { internal static class NamespaceAnchor { } }
namespace UnityEngine.EventSystems { internal static class NamespaceAnchor { } }
namespace UnityEngine.Analytics { internal static class NamespaceAnchor { } }
namespace DarkTonic.MasterAudio { internal static class NamespaceAnchor { } }
namespace Prime31 { internal static class NamespaceAnchor { } }
namespace SimpleJSON { internal static class NamespaceAnchor { } }
namespace ES2Types { internal static class NamespaceAnchor { } }
namespace DigitalRuby.SoundManagerNamespace { internal static class NamespaceAnchor { } }
namespace GenericPopup { internal static class NamespaceAnchor { } }
namespace GarroviaGames { internal static class NamespaceAnchor { } }
namespace com.game.RewardSystem { internal static class NamespaceAnchor { } }
