// Stand-in for the Boo.Lang runtime, which NuGet does not serve: AI_Controller imports the namespace and uses none of it.
namespace Boo.Lang.Runtime
{
}
