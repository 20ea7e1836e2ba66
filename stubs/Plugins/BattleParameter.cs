// Stands in for the namespace BattleParameter that WrestlerEditParts.cs and WrestlerController.7.cs name in a
// using (outside code not in src/); nothing from it is used, so it is empty.
namespace BattleParameter
{
}
