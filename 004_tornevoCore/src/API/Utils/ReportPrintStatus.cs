namespace tornevo.Core.API.Utils;
