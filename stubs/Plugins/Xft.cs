// Stands in for the Xft effect library (XffectKit / X-WeaponTrail) that WrestlerController.FaceHandAndParts.cs
// names in a `using`; the battle code calls nothing from it, so the namespace is empty.
namespace Xft { }
