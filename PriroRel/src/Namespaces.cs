// Namespaces that the views open and whose classes this part of the program does not use.
namespace BaseGui { }
namespace BaseState { }
namespace UIC.Attributes { }
namespace UIC.IO { }
namespace UIC.OverlappedV3 { }
