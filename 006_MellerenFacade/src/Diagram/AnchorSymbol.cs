using Obrotro.Math;
using Melleren.Common.Data;
using Melleren.Common;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace Melleren.Facade.Diagram
{
}
