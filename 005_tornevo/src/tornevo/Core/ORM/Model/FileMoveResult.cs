/*
 * Outcome of moving a file: Skipped is 0, Copied is 1 and DbCopied is 2.
 */
namespace tornevo.Core.ORM.Model;

public enum FileMoveResult {
	Skipped  = 0,
	Copied   = 1,
	DbCopied = 2
}
