// Stand-in for the namespace SpriteControl that Training.6.cs names in a using directive.
// Nothing from it is used by the scripts here, so it holds no types.
namespace SpriteControl
{
}
