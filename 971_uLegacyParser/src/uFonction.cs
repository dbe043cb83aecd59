namespace uLegacyParser {
}
