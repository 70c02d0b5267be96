// The game's App namespace: some files import it; it holds no type in this code.
namespace App
{
}
