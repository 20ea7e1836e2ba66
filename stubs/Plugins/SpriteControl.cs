// Stands in for the namespace SpriteControl that Training.PlayTraining.cs names in a `using` line (outside
// sprite code that no file here holds); nothing from it is used, so it is empty.
namespace SpriteControl
{
}
