// The game's RPGCore namespace: some files import it; it holds no type in this code.
namespace RPGCore
{
}
