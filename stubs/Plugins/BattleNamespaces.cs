// Stands in for the namespaces that WrestlerController.7.cs, Battle.12.cs and Battle.9.cs name in
// `using` lines (outside battle/master-data libraries, RaidData); nothing from them is called, so
// they are empty.
namespace BattleParameter { }
namespace WrestlerDefinition { }
namespace MatchDefinition { }
namespace MasterData { }
namespace BattleObservables { }
namespace BattleDefinition { }
namespace Player { }
namespace RaidData { }
namespace Urd { }
