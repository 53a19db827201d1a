export function showPrompt(message) {
    return prompt(message);
}
