// Stand-in for the CUDLR console's CommandAttribute (only the type is used, by QueuedCommand).
using System;

namespace CUDLR
{
    public class CommandAttribute : Attribute { }
}
