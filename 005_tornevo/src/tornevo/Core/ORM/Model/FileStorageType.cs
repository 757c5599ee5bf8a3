/*
 * Where files are stored: Local, S3 or Remote, valued 0 to 2.
 */
namespace tornevo.Core.ORM.Model;

public enum FileStorageType
{
	Local,
	S3,
	Remote
}
