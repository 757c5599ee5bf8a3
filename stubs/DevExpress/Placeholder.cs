// Stand-in for DevExpress: empty for now.
namespace DevExpress { }
