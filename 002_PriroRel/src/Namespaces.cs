// Namespaces that the views open and whose classes this part of the program does not use.
namespace BaseGui { }
