// Stands in for the namespaces that WrestlerController.FaceHandAndParts.cs, Battle.EnumsAndAnimPlay.cs and Battle.ResultParam.cs name in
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
