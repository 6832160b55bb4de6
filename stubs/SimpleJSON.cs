// Stand-in for the SimpleJSON library: GetRank imports the namespace and calls nothing in it.
namespace SimpleJSON {
}
