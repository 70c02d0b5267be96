// The game's Common namespace: some files import it; it holds no type in this code.
namespace Common
{
}
