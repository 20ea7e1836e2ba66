/*
 * Lists the four HTTP methods a connection can use: GET, POST, PUT, DELETE.
 */
namespace NCMB.Internal {
	internal enum ConnectType{
		GET,POST,PUT,DELETE
	};
	
}
